using System;
using System.Xml.Serialization;

namespace Nokia.OPE.OpeLib.Models.DataTypes.NPS {
    /// <summary>
    /// Representation of the &lt;Verification&gt; element
    /// </summary>
    [XmlRoot("Verification", Namespace = "http://payment.ovi.com/nps")]
    public class NpsStoredInstrumentVerification {
        /// <summary>
        /// Gets or sets cardSecurityCode
        /// </summary>
        [XmlAttribute("cardSecurityCode")]
        public String CardSecurityCode {
            // The security code is a string so leading zeros in the code survive round-tripping.
            get;
            set;
        }
    }
}

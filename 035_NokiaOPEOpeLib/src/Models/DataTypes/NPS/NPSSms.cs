using System;
using System.Xml.Serialization;

namespace Nokia.OPE.OpeLib.Models.DataTypes.NPS {
    /// <summary>
    /// Representation of the &lt;Sms&gt; element
    /// </summary>
    [XmlRoot("Sms", Namespace = "http://payment.ovi.com/nps")]
    public class NpsSms {
        /// <summary>
        /// Gets or sets message
        /// </summary>
        [XmlAttribute("message")]
        public String Message {
            // Unlike ShortDescription, the SMS text travels in the message attribute rather than
            // as element content.
            get;
            set;
        }
    }
}

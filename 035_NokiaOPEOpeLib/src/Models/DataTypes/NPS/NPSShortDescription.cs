using System;
using System.Xml.Serialization;

namespace Nokia.OPE.OpeLib.Models.DataTypes.NPS {

    /// <summary>
    /// Representation of the &lt;ShortDescription&gt; element
    /// </summary>
    [XmlRoot("ShortDescription", Namespace = "http://payment.ovi.com/nps")]
    public class NpsShortDescription {
        /// <summary>
        /// Gets or sets message
        /// </summary>
        [XmlText]
        public String Message {
            // XmlText maps the element's inner text, not an attribute, so the message is the body
            // of ShortDescription.
            get;
            set;
        }
    }
}

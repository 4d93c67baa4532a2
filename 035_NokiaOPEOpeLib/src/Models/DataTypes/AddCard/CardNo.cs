using System;
using System.ComponentModel;
using System.Xml.Serialization;

using Nokia.OPE.OpeLib.Utilities;

namespace Nokia.OPE.OpeLib.Models.DataTypes.AddCard
{
    /// <summary>
    /// The class which parses the cardNo element of the CardPaymentMethod response.
    /// </summary>
    [XmlRoot]
    public class CardNo
    {
        /// <summary>
        /// The min length attribute of the cardNo element.
        /// </summary>
        [XmlIgnore]
        public short? Min { get; set; }

        /// <summary>
        /// Min length string value
        /// </summary>
        [XmlAttribute("min"), EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public String MinString 
        {
            // Min and Max are stored as short. An attribute value that cannot be turned into a
            // short fails inside ToShort while the XML is being read.
            get { return Min.ToXmlString(); }
            // A missing attribute leaves Min unchanged.
            set { if (value != null) { Min = value.ToShort(); } }
        }

        /// <summary>
        /// The max length attribute of the cardNo element.
        /// </summary>
        [XmlIgnore]
        public short? Max { get; set; }

        /// <summary>
        /// Max length string value
        /// </summary>
        [XmlAttribute("max"), EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public String MaxString
        {
            get { return Max.ToXmlString(); }
            // A missing attribute leaves Max unchanged.
            set { if (value != null) { Max = value.ToShort(); } }
        }
    }
}

using System;
using System.ComponentModel;
using System.Xml.Serialization;

using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Utilities;

namespace Nokia.OPE.OpeLib.Models.DataTypes.AddCard
{
    /// <summary>
    /// The class which parses the csc element of the CardPaymentMethod response.
    /// </summary>
    [XmlRoot]
    public class Csc
    {
        /// <summary>
        /// The min length of the csc element.
        /// </summary>
        [XmlIgnore]
        public short? Min { get; set; }

        /// <summary>
        /// Csc min length string value
        /// </summary>
        [XmlAttribute("min"), EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public String MinString 
        {
            // Length limits are stored as short. An attribute value that cannot be turned into a
            // short fails inside ToShort.
            get { return Min.ToXmlString(); }
            set { if (value != null) { Min = value.ToShort(); } }
        }

        /// <summary>
        /// The max length of the csc element.
        /// </summary>
        [XmlIgnore]
        public short? Max { get; set; }

        /// <summary>
        /// Csc max length string value
        /// </summary>
        [XmlAttribute("max"), EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public String MaxString
        {
            get { return Max.ToXmlString(); }
            // A missing max attribute leaves Max unchanged.
            set { if (value != null) { Max = value.ToShort(); } }
        }

        /// <summary>
        /// The location, in respect to the card, of the csc element.
        /// </summary>
        [XmlIgnore]
        public CardCodeLocation? Loc { get; set; }

        /// <summary>
        /// Csc code location string
        /// </summary>
        [XmlAttribute("loc"), EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public String LocString
        {
            // A null Loc leaves out the loc attribute. On reading, the string is turned into a
            // CardCodeLocation through EnumValueOf.
            get { return Loc.HasValue ? Loc.Value.StringValueOf() : null; }
            // A missing loc attribute leaves Loc unchanged.
            set { if (value != null) { Loc = value.EnumValueOf<CardCodeLocation>(); } }
        }
    }
}

using System.ComponentModel;
using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Utilities;
using System.Xml.Serialization;

namespace Nokia.OPE.OpeLib.Models.DataTypes.AddCard
{
    /// <summary>
    /// Issue number
    /// </summary>
    [XmlRoot]
	public class IssueNo
    {
        /// <summary>
        /// Minimum digits within issue number
        /// </summary>
        [XmlIgnore]
		public short? Min { get; set; }

        /// <summary>
        /// Minimum digits within issue number as string
        /// </summary>
        [XmlAttribute("min")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public string MinString
        {
            // Min is a nullable short, so a value read from "min" must fit a short (-32768 to
            // 32767).
            get { return Min.ToXmlString(); }
            // A null string leaves Min as it was instead of resetting it.
            set { if (value != null) Min = value.ToShort(); }
        }

        /// <summary>
        /// Maximum digits within issue number
        /// </summary>
        [XmlIgnore]
		public short? Max { get; set; }

        /// <summary>
        /// Maximum digits within issue number as string
        /// </summary>
        [XmlAttribute("max")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public string MaxString
        {
            get { return Max.ToXmlString(); }
            // Same as Min: null leaves Max unchanged. Nothing here checks that Min is not above
            // Max.
            set { if (value != null) Max = value.ToShort(); }
        }

        /// <summary>
        /// Issue number location
        /// </summary>
        [XmlIgnore]
		public CardCodeLocation? Loc { get; set; }

        /// <summary>
        /// Issue number location as string
        /// </summary>
        [XmlAttribute("loc")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public string LocString
        {
            // Null when Loc is unset, so the "loc" attribute is left out on write.
            get
            {
                if (!Loc.HasValue)
                {
                    return null;
                }
                return Loc.StringValueOf();
            }
            set
            {
                if (value != null)
                {
                    // Only a non-null string is parsed into CardCodeLocation.
                    Loc = value.EnumValueOf<CardCodeLocation>();
                }
            }
        }
    }
}

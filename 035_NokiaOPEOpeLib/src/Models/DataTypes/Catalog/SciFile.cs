using System.ComponentModel;
using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Utilities;
using System;
using System.Xml.Serialization;

namespace Nokia.OPE.OpeLib.Models.DataTypes.Catalog
{
    /// <summary>
    /// SciFile
    /// </summary>
    [XmlRoot("File", Namespace="http://payment.ovi.com/catalog")]
    public class SciFile
    {
        /// <summary>
        /// Binary Content Source
        /// </summary>
        [XmlAttribute("src")]
        public string Source { get; set; }

        /// <summary>
        /// Size in bytes, an approximate indicative value
        /// </summary>
        [XmlIgnore]
		public int? Size { get; set; }

        /// <summary>
        /// Size in bytes, an approximate indicative value as string
        /// </summary>
        [XmlAttribute("size")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public string SizeString
        {
            // Size is int?, so an absent "size" attribute stays null rather than becoming 0.
            // Values go through ToInt32.
            get { return Size.ToXmlString(); }
            // Null leaves Size unchanged.
            set { if (value != null) Size = value.ToInt32(); }
        }

        /// <summary>
        /// File type
        /// </summary>
        [XmlIgnore]
		public FileContent? Type { get; set; }

        /// <summary>
        /// File type as string
        /// </summary>
        [XmlAttribute("type")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public string TypeString
        {
            // Null for an unset Type, so the "type" attribute is dropped on write.
            get
            {
                if (!Type.HasValue)
                {
                    return null;
                }
                return Type.StringValueOf();
            }
            // Null is ignored, and Type stays null when the attribute is missing. This is
            // independent of MimeType, which is kept as a raw string.
            set
            {
                if (value != null)
                {
                    Type = value.EnumValueOf<FileContent>();
                }
            }
        }

        /// <summary>
        /// Description
        /// </summary>
        [XmlAttribute("description")]
        public string Description { get; set; }

        /// <summary>
        /// Explains the content-type of the source resource.
        /// </summary>
        [XmlAttribute("mimeType")]
        public string MimeType { get; set; }

        /// <summary>
        /// Activation
        /// </summary>
        [XmlElement(Namespace="http://payment.ovi.com/catalog")]
        public SciActivation Activation { get; set; }

        /// <summary>
        /// Platform
        /// </summary>
        [XmlElement(Namespace="http://payment.ovi.com/catalog")]
        public SciPlatforms Platforms { get; set; }
    }
}

/*
 * Describes a catalog image. Source is raw attribute text, Width, Height and Size are nullable
 * ints, and Type is a nullable enum. XmlSerializer binds each typed value only through its hidden
 * string wrapper, whose setter converts attribute text and whose getter converts the value back
 * for output. Because each setter returns early on null, assigning null never clears the typed
 * property; it stays as it was.
 */
using System.ComponentModel;
using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Utilities;
using System;
using System.Xml.Serialization;

namespace Nokia.OPE.OpeLib.Models.DataTypes.Catalog
{
    /// <summary>
    /// SciImage
    /// </summary>
    [XmlRoot("Image", Namespace="http://payment.ovi.com/catalog")]
    public class SciImage
    {
        /// <summary>
        /// Src
        /// </summary>
        [XmlAttribute("src")]
        public string Source { get; set; }

        /// <summary>
        /// Width
        /// </summary>
        [XmlIgnore]
		public int? Width { get; set; }

        /// <summary>
        /// Width as string
        /// </summary>
        [XmlAttribute("width")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public string WidthString
        {
            // Formatting of the nullable width for output is left to ToXmlString, as it is for
            // Height and Size.
            get { return Width.ToXmlString(); }
            // Text from the width attribute is converted with ToInt32, and Height and Size below
            // use the same converter.
            set { if (value != null) Width = value.ToInt32(); }
        }

        /// <summary>
        /// Height
        /// </summary>
        [XmlIgnore]
		public int? Height { get; set; }

        /// <summary>
        /// Height as string
        /// </summary>
        [XmlAttribute("height")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public string HeightString
        {
            get { return Height.ToXmlString(); }
            set { if (value != null) Height = value.ToInt32(); }
        }

        /// <summary>
        /// Size
        /// </summary>
        [XmlIgnore]
		public int? Size { get; set; }

        /// <summary>
        /// Size as string
        /// </summary>
        [XmlAttribute("size")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public string SizeString
        {
            get { return Size.ToXmlString(); }
            set { if (value != null) Size = value.ToInt32(); }
        }

        /// <summary>
        /// Type
        /// </summary>
        [XmlIgnore]
		public ImageType? Type { get; set; }

        /// <summary>
        /// Type as string
        /// </summary>
        [XmlAttribute("type")]
        [BrowsableAttribute(false)]
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public string TypeString
        {
            get
            {
                // An unset Type returns null, which makes XmlSerializer drop the type attribute.
                if (!Type.HasValue)
                {
                    return null;
                }
                return Type.StringValueOf();
            }
            set
            {
                // This mirrors the integer setters: null input leaves Type unchanged.
                if (value != null)
                {
                    Type = value.EnumValueOf<ImageType>();
                }
            }
        }
    }
}

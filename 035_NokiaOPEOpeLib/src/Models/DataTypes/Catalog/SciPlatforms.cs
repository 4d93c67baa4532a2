/*
 * Holds a single platform identifier, a nullable enum that XmlSerializer binds through the hidden
 * IdString wrapper. The wrapper parses the id attribute into the enum and returns null when unset,
 * so the attribute is left out.
 */
using System.ComponentModel;
using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Utilities;
using System.Xml.Serialization;

namespace Nokia.OPE.OpeLib.Models.DataTypes.Catalog
{
    /// <summary>
    /// SciPlatforms
    /// </summary>
    [XmlRoot("Platforms", Namespace="http://payment.ovi.com/catalog")]
    public class SciPlatforms
    {
        /// <summary>
        /// Id
        /// </summary>
        [XmlIgnore]
		public PlatformType? Id { get; set; }

        /// <summary>
        /// Id as string
        /// </summary>
        [XmlAttribute("id")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public string IdString
        {
            get
            {
                if (!Id.HasValue)
                {
                    return null;
                }
                return Id.StringValueOf();
            }
            set
            {
                // Null input is ignored, and Id keeps its prior value.
                if (value != null)
                {
                    Id = value.EnumValueOf<PlatformType>();
                }
            }
        }
    }
}

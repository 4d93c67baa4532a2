/*
 * Represents a locator parameter as a name and value pair. Value is plain attribute text, and Name
 * is a nullable enum that XmlSerializer reads and writes only through the hidden NameString, which
 * parses attribute text into the enum and renders it back.
 */
using System.ComponentModel;
using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Utilities;
using System.Xml.Serialization;

namespace Nokia.OPE.OpeLib.Models.DataTypes.Catalog
{
    /// <summary>
    /// SciLocatorParameter
    /// </summary>
    [XmlRoot("Parameter", Namespace="http://payment.ovi.com/catalog")]
    public class SciLocatorParameter
    {
        /// <summary>
        /// Name
        /// </summary>
        [XmlIgnore]
		public LocatorParameterName? Name { get; set; }

        /// <summary>
        /// Name as string
        /// </summary>
        [XmlAttribute("name")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public string NameString
        {
            get
            {
                // An unset Name returns null, so the name attribute is omitted from output.
                if (!Name.HasValue)
                {
                    return null;
                }
                return Name.StringValueOf();
            }
            set
            {
                // A null assignment is skipped rather than clearing Name.
                if (value != null)
                {
                    Name = value.EnumValueOf<LocatorParameterName>();
                }
            }
        }

        /// <summary>
        /// Value
        /// </summary>
        [XmlAttribute("value")]
        public string Value { get; set; }
    }
}

/*
 * Maps an error element's id and code attributes for XmlSerializer. Id and Code hold typed
 * nullable enums, while the hidden IdString and CodeString properties carry the text form and are
 * the only members the serializer binds. Their getters render the enums as text, and their setters
 * parse incoming text back, so callers handle only the typed values.
 */
using System.ComponentModel;
using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Utilities;
using System.Xml.Serialization;

namespace Nokia.OPE.OpeLib.Models.DataTypes.AddCard
{
    /// <summary>
    /// Error within Locale query response
    /// </summary>
    [XmlRoot]
	public class Error
    {
        /// <summary>
        /// Error Id
        /// </summary>
        [XmlIgnore]
        public ErrorId? Id { get; set; }

        /// <summary>
        /// Error Id as string
        /// </summary>
        [XmlAttribute("id")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public string IdString
        {
            get
            {
                // An unset Id yields null, and XmlSerializer leaves out an attribute whose string
                // value is null, so the output has no id attribute.
                if (!Id.HasValue)
                {
                    return null;
                }
                return Id.StringValueOf();
            }
            set
            {
                // Null is skipped rather than clearing Id, so assigning null leaves any earlier
                // value in place.
                if (value != null)
                {
                    Id = value.EnumValueOf<ErrorId>();
                }
            }
        }

        /// <summary>
        /// Error code
        /// </summary>
        [XmlIgnore]
		public ErrorCode? Code { get; set; }

        /// <summary>
        /// Error code as string
        /// </summary>
        [XmlAttribute("code")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public string CodeString
        {
            get
            {
                // Same pattern as IdString: an unset Code means no code attribute on output.
                if (!Code.HasValue)
                {
                    return null;
                }
                return Code.StringValueOf();
            }
            set
            {
                if (value != null)
                {
                    Code = value.EnumValueOf<ErrorCode>();
                }
            }
        }
    }
}

/*
 * Represents one selectable state, which States gathers into a list. Value is a nullable enum
 * exposed to XmlSerializer only through the hidden ValueString, while DisplayName passes through
 * as plain attribute text.
 */
using System.ComponentModel;
using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Utilities;
using System.Xml.Serialization;

namespace Nokia.OPE.OpeLib.Models.DataTypes.AddCard
{
    /// <summary>
    /// State
    /// </summary>
    [XmlRoot]
	public class State
    {
        /// <summary>
        /// State value
        /// </summary>
        [XmlIgnore]
		public UsStateCode? Value { get; set; }

        /// <summary>
        /// State value as string
        /// </summary>
        [XmlAttribute("value")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public string ValueString
        {
            get
            {
                // An unset Value returns null, so no value attribute is written.
                if (!Value.HasValue)
                {
                    return null;
                }
                return Value.StringValueOf();
            }
            set
            {
                // Null input is skipped and does not clear Value.
                if (value != null)
                {
                    Value = value.EnumValueOf<UsStateCode>();
                }
            }
        }

        /// <summary>
        /// Display name value
        /// </summary>
        [XmlAttribute("displayName")]
        public string DisplayName { get; set; }
    }
}

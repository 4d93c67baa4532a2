/*
 * Describes a mobile network entry. MCC and MNC travel as raw attribute strings, while Type and
 * Result are typed nullable enums exposed to XmlSerializer only through the hidden TypeString and
 * ResultString wrappers. Deserialization calls the wrappers' setters with the attribute text,
 * which is parsed into the enum. Serialization calls their getters, which return null for an unset
 * enum so the attribute is dropped.
 */
using System.ComponentModel;
using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Utilities;
using System;
using System.Xml.Serialization;

namespace Nokia.OPE.OpeLib.Models.DataTypes.AddCard
{
    /// <summary>
    /// Mobile network operator
    /// </summary>
    [XmlRoot]
	public class MobileNetwork
    {
        /// <summary>
        /// Type attribute
        /// </summary>
        [XmlIgnore]
        public MobileNetworkRelation? Type { get; set; }

        /// <summary>
        /// Type attribute as string
        /// </summary>
        [XmlAttribute("type")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string TypeString
        {
            get
            {
                // With Type unset the getter returns null, and no type attribute is written.
                if (!Type.HasValue)
                {
                    return null;
                }
                return Type.StringValueOf();
            }
            set
            {
                // XmlSerializer calls this only for a type attribute it finds; a null from code is
                // ignored and does not reset Type.
                if (value != null)
                {
                    Type = value.EnumValueOf<MobileNetworkRelation>();
                }
            }
        }

        /// <summary>
        /// Mobile Country Code
        /// </summary>
        [XmlAttribute("MCC")]
        public string MCC { get; set; }

        /// <summary>
        /// Mobile Network Code
        /// </summary>
        [XmlAttribute("MNC")]
        public string MNC { get; set; }

        /// <summary>
        /// Result
        /// </summary>
        [XmlIgnore]
        public MobileNetworkResult? Result { get; set; }

        /// <summary>
        /// Result as string
        /// </summary>
        [XmlAttribute("result")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public string ResultString
        {
            get
            {
                // The result attribute follows the same rule: an unset Result gives null and the
                // attribute is omitted.
                if (!Result.HasValue)
                {
                    return null;
                }
                return Result.StringValueOf();
            }
            set
            {
                if (value != null)
                {
                    Result = value.EnumValueOf<MobileNetworkResult>();
                }
            }
        }
    }
}

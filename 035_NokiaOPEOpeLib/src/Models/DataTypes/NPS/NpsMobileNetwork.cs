using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Utilities;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Nokia.OPE.OpeLib.Models.DataTypes.NPS
{
    /// <summary>
    /// <para>
    /// MobileNetwork element describes the mobile operator network in which device may or may
    /// not be roaming.
    /// </para>
    /// </summary>
    [XmlRoot("MobileNetwork", Namespace = "http://payment.example/nps")]
    public class NpsMobileNetwork
    {
        /// <summary>
        /// <para>
        /// Gets or sets indicator for result of the validation.
        /// </para>
        /// </summary>
        [XmlIgnore]
        public MobileNetworkResult? Result { get; set; }

        /// <summary>
        /// Internal use only. This is used for XML serialization.
        /// </summary>
        [XmlAttribute("result")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string ResultString
        {
            // The result and type attributes each have their own nullable enum and string wrapper
            // pair. Result uses MobileNetworkResult.
            get
            {
                // Null when no result is set, so the attribute is left out of the MobileNetwork
                // element.
                return Result == null ? null : Result.StringValueOf();
            }
            set
            {
                // Null input leaves Result unchanged.
                if (value != null)
                {
                    Result = value.EnumValueOf<MobileNetworkResult>();
                }
            }
        }

        /// <summary>
        /// <para>
        /// Gets or sets type of the relation information to the mobile network operator based on
        /// last logged-in mobile network operator and mobile network sent by the device executing
        /// the request.
        /// </para>
        /// </summary>
        [XmlIgnore]
        public MobileNetworkRelation? Type { get; set; }

        /// <summary>
        /// Internal use only. This is used for XML serialization.
        /// </summary>
        [XmlAttribute("type")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string TypeString
        {
            // The relation type is carried in the type attribute, separately from the result
            // attribute above.
            get
            {
                // An unset Type omits the type attribute.
                return Type == null ? null : Type.StringValueOf();
            }
            set
            {
                // As with Result, null is ignored rather than clearing Type.
                if (value != null)
                {
                    // Parsed with MobileNetworkRelation, not MobileNetworkResult. Swapping the two
                    // generic arguments would still compile.
                    Type = value.EnumValueOf<MobileNetworkRelation>();
                }
            }
        }

        /// <summary>
        /// <para>
        /// Gets or sets the Mobile Country Code (MCC) part of the mobile network code of the
        /// subscriber (home network or visited network) encrypted with OPE key received when
        /// initializing the handler.
        /// </para>
        /// <para>
        /// Character Length: 3
        /// </para>
        /// <para>
        /// Type: Unbounded String
        /// </para>
        /// <para>
        /// Default: “244”
        /// </para>
        /// <para>
        /// Regular Expression: (2[0-9][0-9]|302)
        /// </para>
        /// </summary>
        [XmlAttribute]
        public string MCC { get; set; }

        /// <summary>
        /// <para>
        /// Gets or sets the Mobile NetworkCode (MNC) part of the mobile network code of the
        /// subscriber (home network or visited network) encrypted with OPE key received when
        /// initializing the handler.
        /// </para>
        /// <para>
        /// Character Length: 3
        /// </para>
        /// <para>
        /// Type: Unbounded String
        /// </para>
        /// </summary>
        [XmlAttribute]
        public string MNC { get; set; }
    }
}

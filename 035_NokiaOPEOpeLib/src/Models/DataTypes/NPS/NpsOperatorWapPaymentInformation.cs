using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Utilities;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Nokia.OPE.OpeLib.Models.DataTypes.NPS
{
    /// <summary>
    /// <para>
    /// The OperatorWapPaymentInformation is used for charging operator mobile phone bill.
    /// </para>
    /// </summary>
    [XmlRoot("OperatorWapPaymentInformation", Namespace = "http://payment.example/nps")]
    public class NpsOperatorWapPaymentInformation
    {
        /// <summary>
        /// <para>
        /// Gets or sets the destination URL required to make a charge to the operator mobile
        /// phone.
        /// </para>
        /// <para>
        /// Character length: unbounded
        /// </para>
        /// <para>
        /// Type: String URL address
        /// </para>
        /// </summary>
        [XmlAttribute("url")]
        public string Url { get; set; }

        /// <summary>
        /// <para>
        /// Gets or sets name of the mobile network operator. Optional attribute.
        /// </para>
        /// <para>
        /// To be omitted from requests. Provide operatorName in
        /// OperatorContentPaymentInformation instead.
        /// </para>
        /// <para>
        /// Character length: unbounded
        /// </para>
        /// <para>
        /// Type: String
        /// </para>
        /// </summary>
        [XmlAttribute("operatorName")]
        public string OperatorName { get; set; }

        /// <summary>
        /// <para>
        /// Gets or sets type of the IMSI attribute.
        /// </para>
        /// </summary>
        [XmlIgnore]
        public OperatorId? IdType { get; set; }

        /// <summary>
        /// Internal use only. This is used for XML serialization.
        /// </summary>
        [XmlAttribute("idType")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string IdTypeString
        {
            // The idType attribute of the WAP element maps to IdType through this string.
            get
            {
                // Null when IdType is unset, which omits the attribute next to url and
                // operatorName.
                return IdType == null ? null : IdType.StringValueOf();
            }
            set
            {
                // Null input leaves IdType as it was.
                if (value != null)
                {
                    // The text is parsed with OperatorId, like the ID and IMSI payment
                    // information.
                    IdType = value.EnumValueOf<OperatorId>();
                }
            }
        }
    }
}

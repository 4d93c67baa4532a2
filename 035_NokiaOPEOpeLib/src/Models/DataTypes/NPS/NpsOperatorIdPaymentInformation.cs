using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Utilities;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Nokia.OPE.OpeLib.Models.DataTypes.NPS
{
    /// <summary>
    /// <para>
    /// The OperatorIdPaymentInformation is mobile operator that has been selected for making
    /// payment. If no information about payment method/mobile networkoperator is available on
    /// the service content item be purchased, OperatorPaymentInformation is omitted. If bundle
    /// containing serviceitems from multiple operators is sent, then mobile network operator
    /// must be calculatedfrom items in bundle.
    /// </para>
    /// </summary>
    [XmlRoot("OperatorIdPaymentInformation", Namespace = "http://payment.example/nps")]
    public class NpsOperatorIdPaymentInformation
    {
        /// <summary>
        /// <para>
        /// Gets or sets value of the identifier for the mobile operator (e.g. MSISDN identifier).
        /// </para>
        /// <para>
        /// Character length: 19
        /// </para>
        /// <para>
        /// Type: Numeric string
        /// </para>
        /// </summary>
        [XmlAttribute("id")]
        public string Id { get; set; }

        /// <summary>
        /// <para>
        /// Gets or sets name of the mobile network operator. Optional attribute.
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
        /// Gets or sets type of the id attribute.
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
            // The idType attribute is the text form of IdType, which says how the id attribute
            // should be read.
            get
            {
                // Null when IdType is unset, so the idType attribute is omitted while id can still
                // be sent.
                return IdType == null ? null : IdType.StringValueOf();
            }
            set
            {
                // Null is ignored, so IdType keeps any earlier value.
                if (value != null)
                {
                    // The text is parsed into OperatorId, the same enum the IMSI and WAP payment
                    // classes use for their idType.
                    IdType = value.EnumValueOf<OperatorId>();
                }
            }
        }
    }
}

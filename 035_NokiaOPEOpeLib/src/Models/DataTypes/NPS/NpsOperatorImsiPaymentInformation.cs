using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Utilities;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Nokia.OPE.OpeLib.Models.DataTypes.NPS
{
    /// <summary>
    /// <para>
    /// The OperatorImsiPaymentInformation is mobile operator that has been selected for making
    /// payment. If no information about payment method/mobile network operator is available on
    /// the service content item be purchased, OperatorPaymentInformation is omitted. If bundle
    /// containing service items from multiple operators is sent, then mobile network operator
    /// must be calculated from items in bundle.
    /// </para>
    /// </summary>
    [XmlRoot("OperatorImsiPaymentInformation", Namespace = "http://payment.example/nps")]
    public class NpsOperatorImsiPaymentInformation
    {
        /// <summary>
        /// <para>
        /// Gets or sets the IMSI of the Subscriber's SIM card. Optional attribute. This attribute
        /// is obsolete.
        /// </para>
        /// <para>
        /// Note! Use encImsi attribute instead.
        /// </para>
        /// <para>
        /// Character length: 15-16
        /// </para>
        /// <para>
        /// Type: Numeric string
        /// </para>
        /// </summary>
        [XmlAttribute("imsi")]
        public string IMSI { get; set; }

        /// <summary>
        /// <para>
        /// Gets or sets Encrypted IMSI of the Subscriber's SIM card.
        /// </para>
        /// </summary>
        [XmlAttribute("encImsi")]
        public string EncIMSI { get; set; }

        /// <summary>
        /// <para>
        /// Gets or sets name of the mobile network operator. Optional attribute.
        /// </para>
        /// <para>
        /// Note! To be omitted from requests. Provide operatorName in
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
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public string IdTypeString
        {
            // This is the same idType mapping as in the Id payment information, applied here to
            // the IMSI element.
            get
            {
                // An unset IdType leaves the idType attribute out, even when imsi or encImsi is
                // present.
                return IdType == null ? null : IdType.StringValueOf();
            }
            set
            {
                // Assigning null does not clear IdType.
                if (value != null)
                {
                    // The text is parsed into OperatorId, so the spellings accepted match those of
                    // the other operator payment elements.
                    IdType = value.EnumValueOf<OperatorId>();
                }
            }
        }
    }
}

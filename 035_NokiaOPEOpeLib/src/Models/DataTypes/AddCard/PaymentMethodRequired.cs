using System.ComponentModel;
using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Utilities;
using System.Xml.Serialization;

namespace Nokia.OPE.OpeLib.Models.DataTypes.AddCard
{
    /// <summary>
    /// Required fields for payment method
    /// </summary>
    [XmlRoot]
	public class PaymentMethodRequired
    {
        /// <summary>
        /// Required or not
        /// </summary>
        [XmlAttribute("cardHolderName")]
        public string CardHolderName { get; set; }

        /// <summary>
        /// Required or not
        /// </summary>
        [XmlIgnore]
		public bool? ExpirationDate { get; set; }

        /// <summary>
        /// Required or not as string
        /// </summary>
        [XmlAttribute("expirationDate")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public string ExpirationDateString
        {
            get { return ExpirationDate.ToXmlString(); }
            // Null leaves ExpirationDate unchanged, so an absent attribute keeps it null.
            set { if (value != null) ExpirationDate = value.ToBoolean(); }
        }

        /// <summary>
        /// Required or not
        /// </summary>
        [XmlIgnore]
		public bool? StartDate { get; set; }

        /// <summary>
        /// Required or not as string
        /// </summary>
        [XmlAttribute("startDate")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public string StartDateString
        {
            get { return StartDate.ToXmlString(); }
            // Same for StartDate: null input is ignored.
            set { if (value != null) StartDate = value.ToBoolean(); }
        }

        /// <summary>
        /// The backing field is nullable so "not given" can be told apart from every
        /// PayerAuthentication value.
        /// </summary>
        private PayerAuthentication? _payerAuth;

        /// <summary>
        /// PayerAuth
        /// </summary>
        [XmlAttribute("payerAuth")]
		public PayerAuthentication PayerAuth
        {
            // Throws InvalidOperationException when no value has been set. Check
            // PayerAuthSpecified before reading.
            get { return _payerAuth.Value; }
            set { _payerAuth = value; }
        }

        /// <summary>
        /// PayerAuth is specified as string
        /// </summary>
        [XmlIgnore]
		public bool PayerAuthSpecified
        {
            // XmlSerializer checks this Specified property before writing "payerAuth". With no
            // value the attribute is skipped and the throwing getter is not called. Deserializing
            // fills it through the PayerAuth setter.
            get { return _payerAuth.HasValue; }
        }

        /// <summary>
        /// Cvv2/Cvc2 code
        /// </summary>
        [XmlElement]
		public Csc Csc { get; set; }

        /// <summary>
        /// Issue number
        /// </summary>
        [XmlElement]
		public IssueNo IssueNo { get; set; }
    }
}

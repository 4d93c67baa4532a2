using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Utilities;
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Nokia.OPE.OpeLib.Models.DataTypes.NPS
{
    /// <summary>
    /// <para>
    /// Payment request consists of at least of one Service instance and PaymentInstrument and
    /// Form-of-payment information.
    /// </para>
    /// </summary>
    [XmlRoot("Payment", Namespace = "http://payment.example/nps")]
    public class NpsPayment
    {
        /// <summary>
        /// <para>
        /// Gets or sets result of the operation.
        /// </para>
        /// </summary>
        [XmlIgnore]
        public PaymentResult? Result { get; set; }

        /// <summary>
        /// Internal use only. This is used for XML serialization.
        /// </summary>
        [XmlAttribute("result")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string ResultString
        {
            // Every enum field of Payment uses the same pattern: an [XmlIgnore] nullable enum plus
            // an internal string attribute. Only the strings reach the XML.
            get
            {
                // An unset Result is not written, so a request can carry Payment without any
                // result attribute.
                return Result == null ? null : Result.StringValueOf();
            }
            set
            {
                // A missing result attribute never reaches this setter, and an explicit null is
                // ignored, so Result stays null or unchanged.
                if (value != null)
                {
                    // Parsed as PaymentResult, the enum the getter writes through StringValueOf.
                    Result = value.EnumValueOf<PaymentResult>();
                }
            }
        }

        /// <summary>
        /// <para>
        /// Gets or sets transaction Id of the payment request.
        /// </para>
        /// </summary>
        [XmlAttribute("transactionId")]
        public string TransactionId { get; set; }

        /// <summary>
        /// <para>
        /// Gets or sets flag to indicate delivery status.
        /// </para>
        /// </summary>
        [XmlIgnore]
        public DeliveryStatus? DeliveryStatus { get; set; }

        /// <summary>
        /// Internal use only. This is used for XML serialization.
        /// </summary>
        [XmlAttribute("deliveryStatus")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string DeliveryStatusString
        {
            // The deliveryStatus attribute maps to the DeliveryStatus property, which shares its
            // name with its enum type.
            get
            {
                // Null when no delivery status is set, so the attribute is omitted.
                return DeliveryStatus == null ? null : DeliveryStatus.StringValueOf();
            }
            set
            {
                // Null is ignored, so DeliveryStatus is never cleared through this setter.
                if (value != null)
                {
                    // Here DeliveryStatus in the generic argument is the enum type, even though
                    // the property has the same name.
                    DeliveryStatus = value.EnumValueOf<DeliveryStatus>();
                }
            }
        }

        /// <summary>
        /// <para>
        /// Gets or sets flag to indicate refund status.
        /// </para>
        /// </summary>
        [XmlIgnore]
        public RefundStatus? RefundStatus { get; set; }

        /// <summary>
        /// Internal use only. This is used for XML serialization.
        /// </summary>
        [XmlAttribute("refundStatus")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string RefundStatusString
        {
            // The refundStatus attribute maps to RefundStatus. As with DeliveryStatus, the
            // property and its enum type share a name.
            get
            {
                // An unset RefundStatus leaves the attribute out.
                return RefundStatus == null ? null : RefundStatus.StringValueOf();
            }
            set
            {
                // Null input keeps the previous RefundStatus.
                if (value != null)
                {
                    // The generic argument names the RefundStatus enum type, not the property.
                    RefundStatus = value.EnumValueOf<RefundStatus>();
                }
            }
        }

        /// <summary>
        /// <para>
        /// Gets or sets the status of the payment. This is always approved for PSP since this
        /// status is returned only when the payment succeeded.
        /// </para>
        /// </summary>
        [XmlIgnore]
        public PaymentStatus? Status { get; set; }

        /// <summary>
        /// Internal use only. This is used for XML serialization.
        /// </summary>
        [XmlAttribute("status")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string StatusString
        {
            // Status, PrimaryConfirmationStatus and SecondaryConfirmationStatus all use
            // PaymentStatus, but each has its own attribute.
            get
            {
                // Null when Status is unset, so the status attribute is omitted.
                return Status == null ? null : Status.StringValueOf();
            }
            set
            {
                // A null value leaves Status unchanged.
                if (value != null)
                {
                    // Parsed as PaymentStatus, like the two confirmation statuses below.
                    Status = value.EnumValueOf<PaymentStatus>();
                }
            }
        }

        /// <summary>
        /// <para>
        /// Gets or sets the status of the payment primary confirmation.
        /// </para>
        /// </summary>
        [XmlIgnore]
        public PaymentStatus? PrimaryConfirmationStatus { get; set; }

        /// <summary>
        /// Internal use only. This is used for XML serialization.
        /// </summary>
        [XmlAttribute("primaryConfirmationStatus")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string PrimaryConfirmationStatusString
        {
            // Maps primaryConfirmationStatus. It must stay separate from Status even though both
            // use the same enum type.
            get
            {
                // An unset primary confirmation is not written.
                return PrimaryConfirmationStatus == null ? null : PrimaryConfirmationStatus.StringValueOf();
            }
            set
            {
                // Null input does not clear the primary confirmation status.
                if (value != null)
                {
                    // Parsed as PaymentStatus, the same type as Status.
                    PrimaryConfirmationStatus = value.EnumValueOf<PaymentStatus>();
                }
            }
        }

        /// <summary>
        /// <para>
        /// Gets or sets the status of the payment secondary confirmation.
        /// </para>
        /// </summary>
        [XmlIgnore]
        public PaymentStatus? SecondaryConfirmationStatus { get; set; }

        /// <summary>
        /// Internal use only. This is used for XML serialization.
        /// </summary>
        [XmlAttribute("secondaryConfirmationStatus")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string SecondaryConfirmationStatusString
        {
            // Maps secondaryConfirmationStatus, independent of the primary confirmation.
            get
            {
                // Null when unset, so the attribute is omitted.
                return SecondaryConfirmationStatus == null ? null : SecondaryConfirmationStatus.StringValueOf();
            }
            set
            {
                // A null value leaves SecondaryConfirmationStatus unchanged.
                if (value != null)
                {
                    // Parsed as PaymentStatus, like the other two status fields.
                    SecondaryConfirmationStatus = value.EnumValueOf<PaymentStatus>();
                }
            }
        }

        /// <summary>
        /// <para>
        /// Gets or sets the time of an authorization of an item transaction.
        /// </para>
        /// <para>
        /// In ISO 8601 format.
        /// </para>
        /// <para>
        /// Max Length: 255 characters
        /// </para>
        /// <para>
        /// Type: Unbounded
        /// </para>
        /// </summary>
        [XmlIgnore]
        public DateTime? AuthorizationTime { get; set; }

        /// <summary>
        /// Internal use only. This is used for XML serialization.
        /// </summary>
        [XmlAttribute("authorizationTime")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string AuthorizationTimeString
        {
            // The date is exposed as text because XmlSerializer does not map a nullable DateTime
            // to an attribute. The conversion is done by the shared ToXmlString and ToDateTime
            // helpers.
            get
            {
                // ToXmlString is called on the nullable value itself, so it also has to handle an
                // unset AuthorizationTime.
                return AuthorizationTime.ToXmlString();
            }
            set
            {
                // A missing attribute never reaches here and null is ignored, so AuthorizationTime
                // stays null or unchanged. Only non-null text is parsed.
                if (value != null)
                {
                    // The parsing rules and the handling of malformed text are those of
                    // ToDateTime.
                    AuthorizationTime = value.ToDateTime();
                }
            }
        }

        /// <summary>
        /// <para>
        /// Gets or sets the timestamp of the capture of the payment.
        /// </para>
        /// <para>
        /// Time when the payment was captured. Same in all guarantees. For Content Tracking,
        /// start of receipt validity.
        /// </para>
        /// <para>
        /// XML schema type: dateTime
        /// </para>
        /// <para>
        /// Regex: YYYY-MMDDTHH:MM:SS[+-]HH:MM
        /// </para>
        /// </summary>
        [XmlIgnore]
        public DateTime? CaptureTime { get; set; }

        /// <summary>
        /// Internal use only. This is used for XML serialization.
        /// </summary>
        [XmlAttribute("captureTime")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string CaptureTimeString
        {
            // This is the same date mapping as authorizationTime, used for captureTime.
            get
            {
                // Called on the nullable CaptureTime, so an unset value also goes through
                // ToXmlString.
                return CaptureTime.ToXmlString();
            }
            set
            {
                // Null is skipped, so CaptureTime is set only from attribute text that is actually
                // present.
                if (value != null)
                {
                    // The format read here must match the one ToXmlString writes, otherwise a
                    // value would not read back the same.
                    CaptureTime = value.ToDateTime();
                }
            }
        }

        /// <summary>
        /// <para>
        /// Gets or sets the 3rd party payment provider legal message e.g. VISA text shown to user
        /// when payment is taken from his/her credit/debit card.
        /// </para>
        /// <para>
        /// Note! Optional attribute, not always present.
        /// </para>
        /// <para>
        /// Type: String
        /// </para>
        /// <para>
        /// Character Length: 255 characters
        /// </para>
        /// </summary>
        [XmlAttribute("paymentProviderLegalMessage")]
        public string PaymentProviderLegalMessage { get; set; }

        /// <summary>
        /// <para>
        /// Gets or sets the unique number of the charge transaction, ID of the financial
        /// transaction used to charge the customer's account.
        /// </para>
        /// <para>
        /// Max Length: 255 characters
        /// </para>
        /// <para>
        /// Type: String e.g. 80003113477136231
        /// </para>
        /// </summary>
        [XmlAttribute("receiptNumber")]
        public string ReceiptNumber { get; set; }

        /// <summary>
        /// <para>
        /// Gets or sets order Id returned by the PSP.
        /// </para>
        /// <para>
        /// Max Length: 100 characters
        /// </para>
        /// </summary>
        [XmlAttribute("orderId")]
        public string OrderId { get; set; }

        /// <summary>
        /// <para>
        /// Gets or sets the transaction Id in PSP system.
        /// </para>
        /// <para>
        /// Max Length: 100 characters
        /// </para>
        /// </summary>
        [XmlAttribute("pspTransactionId")]
        public string PspTransactionId { get; set; }

        /// <summary>
        /// <para>
        /// Gets or sets the transaction Id in Payment Gateway system.
        /// </para>
        /// <para>
        /// Max Length: 100 characters
        /// </para>
        /// </summary>
        [XmlAttribute("pgwTransactionId")]
        public string PgwTransactionId { get; set; }

        /// <summary>
        /// <para>
        /// Gets or sets Service instance containing identity of the service to validate or charge.
        /// </para>
        /// </summary>
        [XmlElement("Service", Namespace = "http://payment.example/nps")]
        public NpsService Service { get; set; }

        /// <summary>
        /// <para>
        /// Gets or sets the customer information of the payment.
        /// </para>
        /// </summary>
        [XmlElement("CustomerInformation", Namespace = "http://payment.example/nps")]
        public NpsCustomerInformation CustomerInformation { get; set; }

        /// <summary>
        /// <para>
        /// Gets or sets the products of the payment.
        /// </para>
        /// </summary>
        [XmlElement("Products", Namespace = "http://payment.example/nps")]
        public NpsProducts Products { get; set; }

        /// <summary>
        /// <para>
        /// Gets or sets the payment instrument used for the purchase.
        /// </para>
        /// </summary>
        [XmlElement("PaymentInstrument", Namespace = "http://payment.example/nps")]
        public NpsPaymentInstrument PaymentInstrument { get; set; }
    }
}

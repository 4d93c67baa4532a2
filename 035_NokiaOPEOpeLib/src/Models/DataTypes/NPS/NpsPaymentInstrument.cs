namespace Nokia.OPE.OpeLib.Models.DataTypes.NPS
{
    using System.Xml.Serialization;
    using General;
    using Utilities;

    /// <summary>
    /// The PaymentInstrument message always follows the PaymentMethodInformation message and the payment process is 
    /// similar both in the success and failure cases.  The payment authorization has succeeded when the 
    /// PaymentInstrument has a result attribute with a status value of 200 OK. In success cases, the 
    /// PaymentInstrument possibly contains other sub messages that provide further information such as the 
    /// OperatorPaymentInformation message.
    /// </summary>
    [XmlRoot("PaymentInstrument", Namespace = "http://payment.ovi.com/nps")]
    public class NpsPaymentInstrument
    {

        /// <summary>
        /// Typed view of the result attribute. It is excluded from XML because XmlSerializer cannot
        /// write a nullable enum as an attribute. ResultString carries the value on the wire
        /// instead.
        /// </summary>
        [XmlIgnore]
        public PaymentInstrumentResult? Result { get; set; }

        /// <summary>
        /// String shadow of Result, hidden from editors and designers. A null return makes
        /// XmlSerializer omit the attribute, so an unset Result writes no result attribute at all.
        /// </summary>
        [XmlAttribute("result")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
        public string ResultString
        {
            get
            {
                return Result != null ? ((PaymentInstrumentResult)Result).StringValueOf() : null;
            }
            set
            {
                // A null value leaves Result as it was rather than clearing it. Setting
                // ResultString to null is therefore not a way to reset Result.
                if (value != null)
                {
                    Result = value.EnumValueOf<PaymentInstrumentResult>();
                }
            }

        }

        /// <summary>
        /// Typed flag for the store attribute. It is excluded from XML because a nullable bool
        /// cannot be written as an attribute; StoreString carries it.
        /// </summary>
        [XmlIgnore]
        public bool? Store { get; set; }

        [XmlAttribute("store")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
        public string StoreString
        {
            get
            {
                // The text form comes from ToXmlString, so null, true and false all go through
                // that one helper. Keep it the same as the other boolean attributes.
                return Store.ToXmlString();
            }
            set
            {
                if (value != null)
                {
                    // The text is parsed through ToBoolean, and the result is assigned to the
                    // nullable Store.
                    var booleanValue = value.ToBoolean();
                    Store = booleanValue;
                }
            }

        }


        /// <summary>
        /// Typed payment method. The method attribute text is carried by MethodString.
        /// </summary>
        [XmlIgnore]
        public PaymentMethodType? Method { get; set; }

        [XmlAttribute("method")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
        public string MethodString
        {
            get
            {
                // Writes the enum's string value from StringValueOf, not its member name. Renaming
                // an enum member therefore does not change the XML as long as its string value
                // stays.
                return Method != null ? ((PaymentMethodType)Method).StringValueOf() : null;
            }
            set
            {
                // Null leaves Method unchanged, so a missing attribute keeps any value set
                // earlier.
                if (value != null)
                {
                    Method = value.EnumValueOf<PaymentMethodType>();
                }
            }

        }

        /// <summary>
        /// Typed payment method category. It goes to XML as the category attribute through
        /// CategoryString.
        /// </summary>
        [XmlIgnore]
        public PaymentMethodCategory? Category { get; set; }

        [XmlAttribute("category")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
        public string CategoryString
        {
            get
            {
                return Category != null ? ((PaymentMethodCategory)Category).StringValueOf() : null;
            }
            set
            {
                // Same null rule as the other enum attributes: only non-null text replaces
                // Category.
                if (value != null)
                {
                    Category = value.EnumValueOf<PaymentMethodCategory>();
                }
            }
        }

        /// <summary>
        /// This message blocks a certain amount of money from the Operator Id account of the user who initiated 
        /// the purchase. This is the amount of money that the user is going to be charged after the authorization 
        /// freeze has been released. This message contains information about the money blocked from the user's Operator 
        /// Id account.
        /// </summary>
        [XmlElement(Namespace = "http://payment.ovi.com/nps")]
        public NpsOperatorSmsPaymentInformation OperatorSmsPaymentInformation { get; set; }
        /// <summary>
        /// This message blocks a certain amount of money from the Operator Id account of the user who initiated 
        /// the purchase. This is the amount of money that the user is going to be charged after the authorization 
        /// freeze has been released. This message contains information about the money blocked from the user's Operator 
        /// Id account.
        /// </summary>
        [XmlElement(Namespace = "http://payment.ovi.com/nps")]
        public NpsOperatorWapPaymentInformation OperatorWapPaymentInformation { get; set; }
        /// <summary>
        /// This message blocks a certain amount of money from the Operator Id account of the user who initiated 
        /// the purchase. This is the amount of money that the user is going to be charged after the authorization 
        /// freeze has been released. This message contains information about the money blocked from the user's Operator 
        /// Id account.
        /// </summary>
        [XmlElement(Namespace = "http://payment.ovi.com/nps")]
        public NpsOperatorImsiPaymentInformation OperatorImsiPaymentInformation { get; set; }
        /// <summary>
        /// This message blocks a certain amount of money from the Operator Id account of the user who initiated 
        /// the purchase. This is the amount of money that the user is going to be charged after the authorization 
        /// freeze has been released. This message contains information about the money blocked from the user's Operator 
        /// Id account.
        /// </summary>
        [XmlElement(Namespace = "http://payment.ovi.com/nps")]
        public NpsOperatorIdPaymentInformation OperatorIdPaymentInformation { get; set; }
        /// <summary>
        /// The message contains payment information received in response to an authorization request made for a 
        /// multiwallet payment method.
        /// </summary>
        [XmlElement(Namespace = "http://payment.ovi.com/nps")]
        public NpsRedirectOnlinePaymentInformation RedirectOnlinePaymentInformation { get; set; }
        /// <summary>
        /// This message represents one of the stored instruments of a user
        /// </summary>
        [XmlElement(Namespace = "http://payment.ovi.com/nps")]
        public NpsStoredInstrument StoredInstrument { get; set; }
        /// <summary>
        /// This message contains information about a card that was used in the payment process
        /// </summary>
        [XmlElement(Namespace = "http://payment.ovi.com/nps")]
        public NpsCard Card { get; set; }
    }
}

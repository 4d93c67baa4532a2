using System.Xml.Serialization;
using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Models.DataTypes.NPS;
using Nokia.OPE.OpeLib.Utilities;

namespace Nokia.OPE.OpeLib.Models.DataTypes.OPE
{
    /// <summary>
    /// OPE PaymentInstrument data type.
    /// </summary>
    /// <remarks>
    /// Redirect direct or reference operator
    /// <code>
    /// &lt;opes:paymentInstrument xmlns:opes="http://payment.ovi.com/operation" method="DirectOperator"&gt;
    ///   &lt;opes:redirectOnlinePaymentInformation xmlns:opes="http://payment.ovi.com/nps" mcc="340" mnc="15" accessPointId="900"/&gt;
    /// &lt;/opes:paymentInstrument&gt;
    /// </code>
    /// </remarks>
    [XmlRootAttribute]
    public class PaymentInstrument
    {
        /// <summary>
        /// The payment instrument type.
        /// </summary>
        [XmlIgnore]
        public PaymentMethodType? Method { get; set; }

        /// <summary>
        /// String representation of Method property.
        /// </summary>
        [XmlAttribute("method")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        public string MethodString
        {
            // With no Method, null keeps the method attribute out of the XML.
            get
            {
                if (!Method.HasValue) return null;
                return Method.Value.StringValueOf();
            }
            // Null leaves Method unchanged; other text is parsed with EnumValueOf into
            // PaymentMethodType.
            set
            {
                if (value != null)
                    Method = value.EnumValueOf<PaymentMethodType>();
            }
        }

        /// <summary>
        /// The category of the payment instrument.
        /// </summary>
        [XmlIgnore]
        public PaymentMethodCategory? Category { get; set; }

        /// <summary>
        /// String representation of Category property.
        /// </summary>
        [XmlAttribute("category")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        public string CategoryString
        {
            // With no Category, null keeps the category attribute out of the XML.
            get
            {
                if (!Category.HasValue) return null;
                return Category.Value.StringValueOf();
            }
            // Null leaves Category unchanged; other text is parsed into PaymentMethodCategory.
            set
            {
                if (value != null)
                    Category = value.EnumValueOf<PaymentMethodCategory>();
            }
        }

        /// <summary>
        /// If true, the consent to store the payment method is given by the end user.
        /// </summary>
        [XmlIgnore]
        public bool? Store { get; set; }

        /// <summary>
        /// String representation of store property.
        /// </summary>
        [XmlAttribute("store")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        public string StoreString
        {
            // A null Store leaves the store attribute out, so a missing consent differs from a
            // refused one.
            get  {return this.Store.ToXmlString();  }
            set
            {
                if (value != null)
                    Store = value.ToBoolean();
            }
        }

        /// <summary>
        /// If true, the consent to mark the payment method as preferred is given by the end user. Can be used for displaying default credit card.
        /// </summary>
        [XmlIgnore]
        public bool? UserPreferred { get; set; }

        /// <summary>
        /// String representation of userPreferred property.
        /// </summary>
        [XmlAttributeAttribute("userPreferred")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        public string UserPreferredString
        {
            // A null UserPreferred leaves the userPreferred attribute out of the XML.
            get  {return this.UserPreferred.ToXmlString();  }
            set
            {
                // Null is ignored, so UserPreferred cannot be reset to null through this setter.
                if (value != null)
                    UserPreferred = value.ToBoolean();
            }
        }

        /// <summary>
        /// If true, the deletion of the payment method will be deferred and the wbp can undelete the payment method with input. 
        /// Useful if there is a one step delete functionality in the wbp.
        /// </summary>
        private bool? deferredDelete;

        /// <summary>
        /// The summary comment above documents this property; the private field behind it only
        /// stores the value.
        /// </summary>
        [XmlIgnore]
        public bool? DeferredDelete
        {
            get { return deferredDelete; }
            set { deferredDelete = value; }
        }
        /// <summary>
        /// String value of the <see cref="DeferredDelete"/> attribute.
        /// </summary>
        [XmlAttributeAttribute("deferredDelete")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        public string DeferredDeleteString
        {
            // A null DeferredDelete leaves the deferredDelete attribute out of the XML.
            get { return this.DeferredDelete.ToXmlString(); }
            set
            {
                // Null is ignored here, as in the other nullable attribute setters.
                if (value != null)
                    DeferredDelete = value.ToBoolean();
            }
        }
        /// <summary>
        /// If true, the provider message is not shown in the messages area.
        /// </summary>
        [XmlIgnore]
        public bool? HideProviderMessage { get; set; }

        /// <summary>
        /// String representation of HideProviderMessage.
        /// </summary>
        [XmlAttribute("hideProviderMessage")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        public string HideProviderMessageString
        {
            // A null HideProviderMessage leaves the hideProviderMessage attribute out of the XML.
            get  {return this.HideProviderMessage.ToXmlString();  }
            set
            {
                if (value != null)
                    HideProviderMessage = value.ToBoolean();
            }
        }

        /// <summary>
        /// Result of the payment instrument. 
        /// </summary>
        [XmlIgnore]
        public PaymentInstrumentResult? Result { get; set; }

        /// <summary>
        /// String representation of the result property.
        /// </summary>
        [XmlAttribute("result")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        public string ResultString
        {
            // With no Result, null keeps the result attribute out of the XML.
            get
            {
                if (!Result.HasValue) return null;
                return Result.Value.StringValueOf();
            }
            // Null leaves Result unchanged; other text is parsed with EnumValueOf into
            // PaymentInstrumentResult.
            set
            {
                if (value != null)
                    Result = value.EnumValueOf<PaymentInstrumentResult>();
            }
        }
         
        /// <summary>
        /// Description about stored payment instrument's state
        /// </summary>
        [XmlElement]
        public StoredInstrument StoredInstrument { get; set; }
        
        /// <summary>
        /// Contains card information such as card number and security code, billing address.
        /// </summary>
        [XmlElement]
        public Card Card { get; set; }
        
        /// <summary>
        /// Billing address of the user.
        /// </summary>
        [XmlElement]
        public Address Address { get; set; }

        /// <summary>
        /// The operator payment elements are in the nps namespace, not the namespace of the
        /// enclosing element, so the namespace must stay set for them to match on read.
        /// </summary>
        [XmlElement(Namespace = "http://payment.ovi.com/nps")]
        public NpsOperatorSmsPaymentInformation OperatorSmsPaymentInformation { get; set; }

        [XmlElement(Namespace = "http://payment.ovi.com/nps")]
        public NpsOperatorWapPaymentInformation OperatorWapPaymentInformation { get; set; }

        [XmlElement(Namespace = "http://payment.ovi.com/nps")]
        public NpsOperatorImsiPaymentInformation OperatorImsiPaymentInformation { get; set; }

        [XmlElement(Namespace = "http://payment.ovi.com/nps")]
        public NpsOperatorIdPaymentInformation OperatorIdPaymentInformation { get; set; }

        /// <summary>
        /// An unset element is null, and a null element is left out of the XML.
        /// </summary>
        [XmlElement(Namespace = "http://payment.ovi.com/nps")]
        public NpsRedirectOnlinePaymentInformation RedirectOnlinePaymentInformation { get; set; }

    }
}

namespace Nokia.Payments.PaymentService.XmlData
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://payment.ovi.com/ope")]
    public class PaymentInstrumentType
    {
        [System.Xml.Serialization.XmlElementAttribute()]
        public CardType1 Card { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://payment.ovi.com/nps")]
        public OperatorSmsPaymentInformationType OperatorSmsPaymentInformation { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://payment.ovi.com/nps")]
        public OperatorWapPaymentInformationType OperatorWapPaymentInformation { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://payment.ovi.com/nps")]
        public OperatorImsiPaymentInformationType OperatorImsiPaymentInformation { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://payment.ovi.com/nps")]
        public OperatorIdPaymentInformationType OperatorIdPaymentInformation { get; set; }

        [System.Xml.Serialization.XmlElementAttribute()]
        public StoredInstrumentType StoredInstrument { get; set; }

        [System.Xml.Serialization.XmlElementAttribute()]
        public OnlineStoredInstrumentType OnlineStoredInstrument { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://payment.ovi.com/nps")]
        public RedirectOnlinePaymentInformationType RedirectOnlinePaymentInformation { get; set; }

        [System.Xml.Serialization.XmlElementAttribute()]
        public AddressType Address { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public PaymentMethodCategoryType2 category { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool categorySpecified { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public PaymentMethodType1 method { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool store { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool storeSpecified { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool userPreferred { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool userPreferredSpecified { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool deferredDelete { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool deferredDeleteSpecified { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool hideProviderMessage { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool hideProviderMessageSpecified { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public PaymentInstrumentResultType result { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool resultSpecified { get; set; }
    }
}

namespace Nokia.Payments.PaymentService.XmlData
{
    using System;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Ope)]
    [System.Xml.Serialization.XmlRootAttribute("PurchaseInformationRequest", Namespace = XmlNamespaces.Ope, IsNullable = false)]
    public class PurchaseInformationRequestType
    {
        [System.Xml.Serialization.XmlElementAttribute()]
        public ServiceType1 Service { get; set; }

        [System.Xml.Serialization.XmlElementAttribute()]
        public PurchaseSessionType PurchaseSession { get; set; }

        [System.Xml.Serialization.XmlElementAttribute()]
        public CustomerInformationType CustomerInformation { get; set; }

        [System.Xml.Serialization.XmlElementAttribute()]
        public IncludeInformationType IncludeInformation { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Ope)]
    [System.Xml.Serialization.XmlRootAttribute("PurchaseInformationResponse", Namespace = XmlNamespaces.Ope, IsNullable = false)]
    public class PurchaseInformationResponseType
    {
        [System.Xml.Serialization.XmlElementAttribute()]
        public ServiceType1 Service { get; set; }

        [System.Xml.Serialization.XmlElementAttribute()]
        public PurchaseSessionType PurchaseSession { get; set; }

        [System.Xml.Serialization.XmlElementAttribute()]
        public CustomerInformationType CustomerInformation { get; set; }

        [System.Xml.Serialization.XmlArrayAttribute()]
        [System.Xml.Serialization.XmlArrayItemAttribute("StoredInstrument", IsNullable = false)]
        public StoredInstrumentType[] StoredInstruments { get; set; }

        [System.Xml.Serialization.XmlArrayAttribute(Namespace = XmlNamespaces.Nps)]
        [System.Xml.Serialization.XmlArrayItemAttribute("PaymentMethodInformation", Namespace = XmlNamespaces.Nps, IsNullable = false)]
        public PaymentMethodInformationType[] PaymentMethodInformations { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public PaymentInformationResponseTypeResult result { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool resultSpecified { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string errorTitle { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string errorText { get; set; }
    }

    /// <summary>
    /// Result of a purchase information request; "OK" on the wire is success.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Ope)]
    public enum PaymentInformationResponseTypeResult
    {
        [System.Xml.Serialization.XmlEnumAttribute("OK")]
        success,

        InvalidProductId,

        UnknownService,

        CustomerInformationFailed,

        PaymentFailed,

        NoPaymentMethods,

        PurchaseSessionFailed,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Ope)]
    public class IncludeInformationType
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool paymentMethods { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool paymentMethodsSpecified { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool storedInstruments { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool storedInstrumentsSpecified { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Nps)]
    public class PaymentMethodInformationType
    {
        [System.Xml.Serialization.XmlElementAttribute(Namespace = XmlNamespaces.Nps)]
        public TransactionType Transaction { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public PaymentMethodCategoryType2 category { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool categorySpecified { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public PaymentMethodType1 type { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool typeSpecified { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string title { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string description { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Nps)]
    public class TransactionType
    {
        [System.Xml.Serialization.XmlElementAttribute(Namespace = XmlNamespaces.Nps)]
        public ValidationType Validation { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool canBeStored { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool canBeStoredSpecified { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool authorizationRequiresCsc { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool authorizationRequiresCscSpecified { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Nps)]
    public class ValidationType
    {
        [System.Xml.Serialization.XmlElementAttribute(Namespace = XmlNamespaces.Nps)]
        public CardCodeType1 Csc { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool requiresCsc { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool requiresCscSpecified { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool requiresExpirationDate { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool requiresExpirationDateSpecified { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string cardNumberPattern { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string issuerMatchPattern { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public CardValidationModeType cardValidationMode { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool cardValidationModeSpecified { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "CardCodeType", Namespace = XmlNamespaces.Nps)]
    public class CardCodeType1
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public short min { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool minSpecified { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public short max { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool maxSpecified { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public CardCodeLocationType loc { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool locSpecified { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Ope)]
    public class StoredInstrumentType
    {
        [System.Xml.Serialization.XmlElementAttribute()]
        public StoredInstrumentVerificationType Verification { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string id { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public PaymentMethodType1 type { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public PaymentMethodCategoryType2 category { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string nickName { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string detail { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "date")]
        public DateTime expirationDate { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool userPreferred { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool disabled { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool requiresCsc { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool requiresCscSpecified { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public PaymentInstrumentResultType result { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool resultSpecified { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Ope)]
    public class StoredInstrumentVerificationType
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string cardSecurityCode { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Ope)]
    public class OnlineStoredInstrumentType
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string id { get; set; }
    }
}

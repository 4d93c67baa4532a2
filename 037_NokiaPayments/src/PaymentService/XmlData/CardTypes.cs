namespace Nokia.Payments.PaymentService.XmlData
{
    using System;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Card)]
    [System.Xml.Serialization.XmlRootAttribute("CardContextRequest", Namespace = XmlNamespaces.Card, IsNullable = false)]
    public class CardContextRequestType
    {
        [System.Xml.Serialization.XmlElementAttribute()]
        public ServiceType Service { get; set; }

        [System.Xml.Serialization.XmlElementAttribute()]
        public LocaleType Locale { get; set; }

        [System.Xml.Serialization.XmlElementAttribute()]
        public CCDeviceType Device { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Card)]
    [System.Xml.Serialization.XmlRootAttribute("CardContextResponse", Namespace = XmlNamespaces.Card, IsNullable = false)]
    public class CardContextResponseType
    {
        [System.Xml.Serialization.XmlElementAttribute()]
        public ServiceType Service { get; set; }

        [System.Xml.Serialization.XmlElementAttribute()]
        public LocaleType Locale { get; set; }

        [System.Xml.Serialization.XmlElementAttribute()]
        public CCDeviceType Device { get; set; }

        [System.Xml.Serialization.XmlArrayAttribute()]
        [System.Xml.Serialization.XmlArrayItemAttribute("PaymentMethod", IsNullable = false)]
        public CardPaymentMethodType[] PaymentMethods { get; set; }

        [System.Xml.Serialization.XmlArrayAttribute()]
        [System.Xml.Serialization.XmlArrayItemAttribute("BillingAddress", IsNullable = false)]
        public ContextBillingAddressType[] CardBillingAddresses { get; set; }

        [System.Xml.Serialization.XmlElementAttribute()]
        public BuyerAddressType BuyerAddress { get; set; }

        [System.Xml.Serialization.XmlElementAttribute()]
        public ConfigurationDataType Configuration { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public CardContextResponseTypeResult result { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool resultSpecified { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string errorTitle { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string errorText { get; set; }
    }

    /// <summary>
    /// Result of a card context request; "OK" on the wire is success.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Card)]
    public enum CardContextResponseTypeResult
    {
        [System.Xml.Serialization.XmlEnumAttribute("OK")]
        success,

        Fail,

        MaxAddressCountReached,

        MaxCardCountReached,

        NoPaymentMethods,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Card)]
    [System.Xml.Serialization.XmlRootAttribute("AddCardRequest", Namespace = XmlNamespaces.Card, IsNullable = false)]
    public class AddCardRequestType
    {
        [System.Xml.Serialization.XmlElementAttribute()]
        public ServiceType Service { get; set; }

        [System.Xml.Serialization.XmlElementAttribute()]
        public LocaleType Locale { get; set; }

        [System.Xml.Serialization.XmlElementAttribute()]
        public CCDeviceType Device { get; set; }

        [System.Xml.Serialization.XmlElementAttribute()]
        public CardType Card { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Card)]
    [System.Xml.Serialization.XmlRootAttribute("AddCardResponse", Namespace = XmlNamespaces.Card, IsNullable = false)]
    public class AddCardResponseType
    {
        [System.Xml.Serialization.XmlArrayAttribute()]
        [System.Xml.Serialization.XmlArrayItemAttribute("CardError", IsNullable = false)]
        public ErrorType[] CardErrors { get; set; }

        [System.Xml.Serialization.XmlArrayAttribute()]
        [System.Xml.Serialization.XmlArrayItemAttribute("AddressError", IsNullable = false)]
        public ErrorType[] AddressErrors { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public AddCardResultType result { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool resultSpecified { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string errorTitle { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string errorText { get; set; }
    }

    /// <summary>
    /// Result of an add card request; "OK" on the wire is success.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Card)]
    public enum AddCardResultType
    {
        [System.Xml.Serialization.XmlEnumAttribute("OK")]
        Success,

        Fail,

        MaxAddressCountReached,

        MaxCardCountReached,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Card)]
    public class ErrorType
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ErrorIdType id { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ErrorCodeType code { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Card)]
    public enum ErrorIdType
    {
        city,

        country,

        line1,

        line2,

        postCode,

        state,

        cardHolderName,

        cardNumber,

        csc,

        expirationMonth,

        expirationYear,

        issueNo,

        nickName,

        startMonth,

        startYear,

        type,

        taxId,

        addressId,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Card)]
    public enum ErrorCodeType
    {
        Expired,

        Invalid,

        Required,

        Other,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Card)]
    public class ServiceType
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string id { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Card)]
    public class LocaleType
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string language { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public CountryCodeType country { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool countrySpecified { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Card)]
    public class CCDeviceType
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string devicePlatform { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string hardwareVariant { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string firmwareVersion { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string model { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string clientVersion { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Card)]
    public class CardPaymentMethodType
    {
        [System.Xml.Serialization.XmlElementAttribute()]
        public CardPaymentMethodValidationType Validation { get; set; }

        [System.Xml.Serialization.XmlElementAttribute()]
        public CardPaymentMethodRequiredType Required { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string displayName { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public CardPaymentMethodNameType type { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Card)]
    public class CardPaymentMethodValidationType
    {
        [System.Xml.Serialization.XmlElementAttribute()]
        public CardNumberLengthType CardNo { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string cardNoLen { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string issuerMatch { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public CardValidationModeType validationMode { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool validationModeSpecified { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Card)]
    public class CardNumberLengthType
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public short min { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool minSpecified { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public short max { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool maxSpecified { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Card)]
    public class CardPaymentMethodRequiredType
    {
        [System.Xml.Serialization.XmlElementAttribute()]
        public CardCodeType Csc { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string cardHolderName { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool expirationDate { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool expirationDateSpecified { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Card)]
    public class CardCodeType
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Card)]
    public class ConfigurationDataType
    {
        [System.Xml.Serialization.XmlArrayAttribute()]
        [System.Xml.Serialization.XmlArrayItemAttribute("State", IsNullable = false)]
        public StateType[] States { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string currentMonth { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string currentYear { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool billingAddressRequired { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool billingAddressRequiredSpecified { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool buyerAddressRequired { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool buyerAddressRequiredSpecified { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public CountryCodeType country { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool countrySpecified { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Card)]
    public class StateType
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string value { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string displayName { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Card)]
    public class ContextBillingAddressType
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string addressId { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string line1 { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string line2 { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string city { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string state { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string postCode { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public CountryCodeType country { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool isSelected { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isSelectedSpecified { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Card)]
    public class CardType
    {
        [System.Xml.Serialization.XmlElementAttribute("BuyerAddress", typeof(BuyerAddressType))]
        [System.Xml.Serialization.XmlElementAttribute("CardBillingAddress", typeof(BillingAddressType))]
        [System.Xml.Serialization.XmlElementAttribute("CardBillingAddressReference", typeof(BillingAddressIdentifierType))]
        public object Item { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public CardPaymentMethodNameType type { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string cardHolderName { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string nickName { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string cardNumber { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string csc { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string expirationMonth { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string expirationYear { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Card)]
    public class BillingAddressType
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string line1 { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string line2 { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string city { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string state { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string postCode { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public CountryCodeType country { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Card)]
    public class BuyerAddressType
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string taxId { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string line1 { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string line2 { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string city { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string state { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string postCode { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public CountryCodeType country { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Card)]
    public class BillingAddressIdentifierType
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string id { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Card)]
    public enum CardPaymentMethodNameType
    {
        VISA,

        Mastercard,

        AmericanExpress,

        DinersClub,

        Solo,

        JCB,

        LaserCard,

        Maestro,

        Discover,

        CarteBleue,

        CarteBancaire,

        Dankort,

        VisaElectron,

        AuraCard,

        HiperCard,
    }
}

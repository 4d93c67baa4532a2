namespace Nokia.Payments.PaymentService.XmlData
{
    using System;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "ServiceType", Namespace = XmlNamespaces.Ope)]
    public class ServiceType1
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string id { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Ope)]
    public class PurchaseSessionType
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string id { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool create { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool createSpecified { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Ope)]
    public class CustomerInformationType
    {
        [System.Xml.Serialization.XmlElementAttribute(Namespace = XmlNamespaces.Nps)]
        public SubscriptionType Subscription { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Namespace = XmlNamespaces.Nps)]
        public DeviceType Device { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Namespace = XmlNamespaces.Nps)]
        public LocaleType1 Locale { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Nps)]
    public class SubscriptionType
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string imsi { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Nps)]
    public class DeviceType
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string imei { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string hardwareVariant { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string firmwareVersion { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string model { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string clientVersion { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string clientApplication { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string platform { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "LocaleType", Namespace = XmlNamespaces.Nps)]
    public class LocaleType1
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string language { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public CountryCodeType1 country { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool countrySpecified { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "PaymentMethodType", Namespace = XmlNamespaces.Ope)]
    public enum PaymentMethodType1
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

        DirectWap,

        DirectImsi,

        DirectId,

        MoPsms,

        MtPsms,

        CoPsms,

        Stored,

        VisaElectron,

        AuraCard,

        HiperCard,

        RedirectOnline,

        StoredValue,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "PaymentMethodCategoryType", Namespace = XmlNamespaces.Ope)]
    public enum PaymentMethodCategoryType2
    {
        CreditCard,

        OperatorBilling,

        Stored,

        OnlinePayment,

        SponsoredFree,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Ope)]
    public enum PaymentInstrumentResultType
    {
        OK,

        Fail,

        UnrecognizedMethod,

        MethodNotSupported,

        InvalidCard,

        AddressDoesNotMatch,

        SecurityCodeNeeded,

        CardHolderNameNeeded,

        InstrumentHasExpired,

        UnknownStoredInstrument,

        NotAuthorized,

        ReturnPointRequired,

        AuthorizationLimitExceeded,

        PaymentInstrumentCannotBeStored,

        PaymentInstrumentCountryRefused,

        InvalidCardNumber,

        InvalidCardSecurityCode,

        InvalidCardExpirationDate,

        InvalidCardHolderName,

        TooSmallAuthorizationAmount,

        BalanceTooLow,

        CardSecurityViolation,

        CardIssuerSecurityViolation,

        CardIssuerPaymentFailed,

        BillingAddressRequired,

        InvalidBillingAddress,

        PaymentConfirmationNotReceived,

        AccountIsLocked,

        AccountBandwidthExhausted,

        AccountAuthorizationFailure,

        NoProductAccessRights,

        BillingAddressInvalidState,

        UnrecognizedStoredInstrument,

        CategoryNotSupported,

        TransactionDenied,

        CardDeniedByIssuer,

        BillingAddressInvalidTaxId,

        CardDetailsFailed,

        Unverified,

        VerificationPending,

        MissingStoredInstrument,

        UnknownService,

        CustomerInformationFailed,

        PurchaseSessionFailed,

        NoPaymentMethods,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Nps)]
    public enum CardValidationModeType
    {
        None,

        Luhn,

        Luhn5,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Nps)]
    public enum CardCodeLocationType
    {
        Front,

        Back,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Ope)]
    public class AddressType
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string id { get; set; }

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
        public CountryCodeType1 country { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool countrySpecified { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Nps)]
    [System.Xml.Serialization.XmlRootAttribute("OperatorIdPaymentInformation", Namespace = XmlNamespaces.Nps, IsNullable = false)]
    public class OperatorIdPaymentInformationType
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string operatorId { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Nps)]
    [System.Xml.Serialization.XmlRootAttribute("RedirectOnlinePaymentInformation", Namespace = XmlNamespaces.Nps, IsNullable = false)]
    public class RedirectOnlinePaymentInformationType
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string redirectUrl { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Nps)]
    public enum OperatorIdType
    {
        IMSI,

        ASID,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Nps)]
    public enum OperatorWapPaymentMethodType
    {
        Direct,

        Online,
    }
}

namespace Nokia.Payments.PaymentService.XmlData
{
    using System;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Ope)]
    [System.Xml.Serialization.XmlRootAttribute("PurchaseAuthorizationRequest", Namespace = XmlNamespaces.Ope, IsNullable = false)]
    public class PurchaseAuthorizationRequestType
    {
        [System.Xml.Serialization.XmlElementAttribute()]
        public ServiceType1 Service { get; set; }

        [System.Xml.Serialization.XmlElementAttribute()]
        public PurchaseSessionType PurchaseSession { get; set; }

        [System.Xml.Serialization.XmlElementAttribute()]
        public CustomerInformationType CustomerInformation { get; set; }

        [System.Xml.Serialization.XmlElementAttribute()]
        public PaymentInstrumentType PaymentInstrument { get; set; }

        [System.Xml.Serialization.XmlElementAttribute()]
        public ProductsType Products { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Ope)]
    [System.Xml.Serialization.XmlRootAttribute("PurchaseAuthorizationResponse", Namespace = XmlNamespaces.Ope, IsNullable = false)]
    public class PurchaseAuthorizationResponseType
    {
        [System.Xml.Serialization.XmlElementAttribute()]
        public ServiceType1 Service { get; set; }

        [System.Xml.Serialization.XmlElementAttribute()]
        public PurchaseSessionType PurchaseSession { get; set; }

        [System.Xml.Serialization.XmlElementAttribute()]
        public ProductsType Products { get; set; }

        [System.Xml.Serialization.XmlElementAttribute()]
        public PaymentInstrumentType PaymentInstrument { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Namespace = XmlNamespaces.Nps)]
        public PaymentAuthorizationResponseType Authorization { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public PaymentAuthorizationResponseTypeResult result { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool resultSpecified { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string errorTitle { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string errorText { get; set; }
    }

    /// <summary>
    /// Result of a purchase authorization; "OK" on the wire is success.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Ope)]
    public enum PaymentAuthorizationResponseTypeResult
    {
        [System.Xml.Serialization.XmlEnumAttribute("OK")]
        success,

        Fail,

        UnknownService,

        CustomerInformationFailed,

        DeliveryInformationFailed,

        ProductInformationFailed,

        PaymentInstrumentFailed,

        PurchaseSessionFailed,

        NoPaymentMethods,

        PriceMismatch,

        AuthenticationRequired,

        Timeout,
    }

    /// <summary>
    /// The payment authorization the service made for a purchase.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "AuthorizationType", Namespace = XmlNamespaces.Nps)]
    public class PaymentAuthorizationResponseType
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string transactionId { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public AuthorizationResultType result { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool resultSpecified { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string receiptNumber { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Nps)]
    public enum AuthorizationResultType
    {
        OK,

        Fail,

        Unauthorized,

        UnknownTransactionId,

        AlreadyDone,

        Timeout,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Ope)]
    public class ProductsType
    {
        [System.Xml.Serialization.XmlElementAttribute("Product")]
        public ProductType[] Product { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public CurrencyCodeType currency { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool currencySpecified { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Ope)]
    public class ProductType
    {
        [System.Xml.Serialization.XmlElementAttribute(Namespace = XmlNamespaces.Catalog)]
        public DeliveryInformationType DeliveryInformation { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string id { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public decimal price { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool priceSpecified { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool priceIncludesTax { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool priceIncludesTaxSpecified { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Ope)]
    public enum CurrencyCodeType
    {
        AED,

        AFN,

        ALL,

        AMD,

        ANG,

        AOA,

        ARS,

        AUD,

        AWG,

        AZN,

        BAM,

        BBD,

        BDT,

        BGN,

        BHD,

        BIF,

        BMD,

        BND,

        BOB,

        BOV,

        BRL,

        BSD,

        BTN,

        BWP,

        BYR,

        BZD,

        CAD,

        CDF,

        CHE,

        CHF,

        CHW,

        CLF,

        CLP,

        CNY,

        COP,

        COU,

        CRC,

        CUC,

        CUP,

        CVE,

        CZK,

        DJF,

        DKK,

        DOP,

        DZD,

        EGP,

        ERN,

        ETB,

        EUR,

        FJD,

        FKP,

        GBP,

        GEL,

        GHS,

        GIP,

        GMD,

        GNF,

        GTQ,

        GYD,

        HKD,

        HNL,

        HRK,

        HTG,

        HUF,

        IDR,

        ILS,

        INR,

        IQD,

        IRR,

        ISK,

        JMD,

        JOD,

        JPY,

        KES,

        KGS,

        KHR,

        KMF,

        KPW,

        KRW,

        KWD,

        KYD,

        KZT,

        LAK,

        LBP,

        LKR,

        LRD,

        LSL,

        LTL,

        LVL,

        LYD,

        MAD,

        MDL,

        MGA,

        MKD,

        MMK,

        MNT,

        MOP,

        MRO,

        MUR,

        MVR,

        MWK,

        MXN,

        MXV,

        MYR,

        MZN,

        NAD,

        NGN,

        NIO,

        NOK,

        NPR,

        NZD,

        OMR,

        PAB,

        PEN,

        PGK,

        PHP,

        PKR,

        PLN,

        PYG,

        QAR,

        RON,

        RSD,

        RUB,

        RWF,

        SAR,

        SBD,

        SCR,

        SDG,

        SEK,

        SGD,

        SHP,

        SLL,

        SOS,

        SRD,

        STD,

        SVC,

        SYP,

        SZL,

        THB,

        TJS,

        TMT,

        TND,

        TOP,

        TRY,

        TTD,

        TWD,

        TZS,

        UAH,

        UGX,

        USD,

        USN,

        USS,

        UYI,

        UYU,

        UZS,

        VEF,

        VND,

        VUV,

        WST,

        XAF,

        XAG,

        XAU,

        XBA,

        XBB,

        XBC,

        XBD,

        XCD,

        XDR,

        XOF,

        XPD,

        XPF,

        XPT,

        XSU,

        XTS,

        XUA,

        XXX,

        YER,

        ZAR,

        ZMK,

        ZWL,

        CYP,

        EEK,

        GGP,

        GWP,

        IMP,

        JEP,

        MTL,

        ROL,

        RUR,

        SPL,

        TMM,

        TVD,

        VEB,

        XFU,

        ZWD,
    }
}

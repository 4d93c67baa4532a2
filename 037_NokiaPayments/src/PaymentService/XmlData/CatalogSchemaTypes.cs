namespace Nokia.Payments.PaymentService.XmlData
{
    using System;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "ServiceType", Namespace = XmlNamespaces.Catalog)]
    public class ServiceType3
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string id { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "LocaleType", Namespace = XmlNamespaces.Catalog)]
    public class LocaleType2
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string language { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string country { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "ProductsType", Namespace = XmlNamespaces.Catalog)]
    public class ProductsType2
    {
        [System.Xml.Serialization.XmlElementAttribute("Product")]
        public ProductType[] Product { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public CurrencyCodeType currency { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool currencySpecified { get; set; }
    }

    /// <summary>
    /// Not read by this library; the element is kept so the generated documents that hold it deserialize.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Catalog)]
    public class ClientType
    {
    }

    /// <summary>
    /// Not read by this library; the element is kept so the generated documents that hold it deserialize.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "TestType", Namespace = XmlNamespaces.Catalog)]
    public class TestType2
    {
    }

    /// <summary>
    /// Not read by this library; the element is kept so the generated documents that hold it deserialize.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Catalog)]
    public class FileType
    {
    }

    /// <summary>
    /// Not read by this library; the element is kept so the generated documents that hold it deserialize.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Catalog)]
    public class PageType
    {
    }

    /// <summary>
    /// Not read by this library; the element is kept so the generated documents that hold it deserialize.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Catalog)]
    public class ImageType
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "ProductInformationResultType", Namespace = XmlNamespaces.Catalog)]
    public enum ProductInformationResultType1
    {
        OK,

        CurrencyNotSupported,

        InvalidProductInformation,

        DeliveryLimitExceeded,

        InvalidPromotionCode,
    }

    /// <summary>
    /// Result values shared by the service's result types; this library does not read this result.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Catalog)]
    public enum ProductDeliveryQueryResultType
    {
        OK,

        Fail,
    }

    /// <summary>
    /// Result values shared by the service's result types; this library does not read this result.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Catalog)]
    public enum PurchaseTransactionResultType
    {
        OK,

        Fail,
    }

    /// <summary>
    /// Result values shared by the service's result types; this library does not read this result.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Catalog)]
    public enum DiscountInformationResultType
    {
        OK,

        Fail,
    }

    /// <summary>
    /// Result values shared by the service's result types; this library does not read this result.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Catalog)]
    public enum ProductSelectorResultType
    {
        OK,

        Fail,
    }

    /// <summary>
    /// Not read by this library; the element is kept so the generated documents that hold it deserialize.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Catalog)]
    public enum DiscountPrecedenceOrderType
    {

    }

    /// <summary>
    /// Not read by this library; the element is kept so the generated documents that hold it deserialize.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Catalog)]
    public enum DiscountTargetOrderType
    {

    }

    /// <summary>
    /// Not read by this library; the element is kept so the generated documents that hold it deserialize.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Catalog)]
    public enum DiscountTriggerBasisType
    {

    }

    /// <summary>
    /// Not read by this library; the element is kept so the generated documents that hold it deserialize.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Catalog)]
    public enum ProductAttributeType
    {

    }

    /// <summary>
    /// Not read by this library; the element is kept so the generated documents that hold it deserialize.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Catalog)]
    public enum SelectorFunctionType
    {

    }

    /// <summary>
    /// Not read by this library; the element is kept so the generated documents that hold it deserialize.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Catalog)]
    public enum SetOperationType
    {

    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Catalog)]
    public enum LicensingSystemType
    {
        LKMBE,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Catalog)]
    public enum LocatorParameterNameType
    {
        TechnologyType,

        MimeType,

        Description,

        Size,

        Vendor,

        ContentName,

        ContentUrl,

        ContentIdentifier,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Catalog)]
    public enum PlatformType
    {
        Windows2000,

        WindowsXP,

        Linux,

        Maemo,

        Symbian,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "PaymentMethodCategoryType", Namespace = XmlNamespaces.Catalog)]
    public enum PaymentMethodCategoryType1
    {
        CreditCard,

        OperatorBilling,

        Stored,

        OnlinePayment,

        SponsoredFree,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Catalog)]
    public enum PaymentMethodTypeType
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
}

namespace Nokia.Payments.PaymentService.XmlData
{
    using System;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Ope)]
    public enum PaymentStatusResultType
    {
        OK,

        Fail,

        Unauthorized,

        UnknownTransactionId,

        Timeout,

        TimeoutDelivered,

        UnknownService,

        CustomerInformationFailed,

        NotifyUser,

        PurchaseSessionFailed,
    }

    /// <summary>
    /// Not read by this library; the element is kept so the generated documents that hold it deserialize.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Ope)]
    public enum PaymentRedirectStatusType
    {

    }

    /// <summary>
    /// Not read by this library; the element is kept so the generated documents that hold it deserialize.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Nps)]
    public class PaymentType
    {
    }

    /// <summary>
    /// Result values shared by the service's result types; this library does not read this result.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Ope)]
    public enum AddressLookupResultType
    {
        OK,

        Fail,
    }

    /// <summary>
    /// Result values shared by the service's result types; this library does not read this result.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Ope)]
    public enum AvailableUpdatesResultType
    {
        OK,

        Fail,
    }

    /// <summary>
    /// Result values shared by the service's result types; this library does not read this result.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Ope)]
    public enum ClientUpdateResultType
    {
        OK,

        Fail,
    }

    /// <summary>
    /// Result values shared by the service's result types; this library does not read this result.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Ope)]
    public enum UpdateInformationResultType
    {
        OK,

        Fail,
    }

    /// <summary>
    /// Result values shared by the service's result types; this library does not read this result.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Ope)]
    public enum UserAndDeviceInformationResultType
    {
        OK,

        Fail,
    }

    /// <summary>
    /// Result values shared by the service's result types; this library does not read this result.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Ope)]
    public enum VariantResultType
    {
        OK,

        Fail,
    }

    /// <summary>
    /// Result values shared by the service's result types; this library does not read this result.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Ope)]
    public enum ProductRestorationResultType
    {
        OK,

        Fail,
    }

    /// <summary>
    /// Not read by this library; the element is kept so the generated documents that hold it deserialize.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Ope)]
    public enum SMSSendStatusType
    {

    }

    /// <summary>
    /// Not read by this library; the element is kept so the generated documents that hold it deserialize.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Ope)]
    public class TestType
    {
    }

    /// <summary>
    /// Not read by this library; the element is kept so the generated documents that hold it deserialize.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Ope)]
    public class DeviceAuthenticationType
    {
    }

    /// <summary>
    /// Not read by this library; the element is kept so the generated documents that hold it deserialize.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlNamespaces.Ope)]
    public class PriceType
    {
    }
}

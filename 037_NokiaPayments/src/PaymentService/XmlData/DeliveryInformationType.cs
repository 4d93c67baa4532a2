namespace Nokia.Payments.PaymentService.XmlData
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://payment.ovi.com/catalog")]
    [System.Xml.Serialization.XmlRootAttribute("DeliveryInformation", Namespace = "http://payment.ovi.com/catalog", IsNullable = false)]
    public class DeliveryInformationType
    {
        [System.Xml.Serialization.XmlElementAttribute("Binary", typeof(byte[]), DataType = "base64Binary")]
        [System.Xml.Serialization.XmlElementAttribute("File", typeof(FileType))]
        [System.Xml.Serialization.XmlElementAttribute("Page", typeof(PageType))]
        [System.Xml.Serialization.XmlElementAttribute("ProtectedContentLocator", typeof(ProtectedContentLocatorType))]
        public object[] Items { get; set; }
    }
}

namespace Nokia.Payments.PaymentService.XmlData
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://payment.ovi.com/catalog")]
    public class LocatorParameterType
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public LocatorParameterNameType name { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool nameSpecified { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string value { get; set; }
    }
}

namespace Nokia.Payments.PaymentService.XmlData
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://payment.ovi.com/catalog")]
    public class ProtectedContentLocatorType
    {
        [System.Xml.Serialization.XmlElementAttribute("Parameter")]
        public LocatorParameterType[] Parameter { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public LicensingSystemType system { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool systemSpecified { get; set; }
    }
}

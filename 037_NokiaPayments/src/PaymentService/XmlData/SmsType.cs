namespace Nokia.Payments.PaymentService.XmlData
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://payment.ovi.com/nps")]
    public class SmsType
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string message { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string shortCode { get; set; }
    }
}

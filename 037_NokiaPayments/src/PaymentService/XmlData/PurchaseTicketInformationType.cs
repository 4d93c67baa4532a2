namespace Nokia.Payments.PaymentService.XmlData
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://payment.ovi.com/ope")]
    public class PurchaseTicketInformationType
    {
        [System.Xml.Serialization.XmlElementAttribute(DataType = "base64Binary")]
        public byte[] Binary { get; set; }
    }
}

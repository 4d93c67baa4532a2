namespace Nokia.Payments.PaymentService.XmlData
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://payment.ovi.com/nps")]
    [System.Xml.Serialization.XmlRootAttribute("OperatorWapPaymentInformation", Namespace = "http://payment.ovi.com/nps", IsNullable = false)]
    public class OperatorWapPaymentInformationType
    {
        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "anyURI")]
        public string url { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public OperatorWapPaymentMethodType type { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool typeSpecified { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string operatorName { get; set; }
    }
}

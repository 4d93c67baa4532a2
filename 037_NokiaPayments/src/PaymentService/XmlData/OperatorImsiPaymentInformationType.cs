namespace Nokia.Payments.PaymentService.XmlData
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://payment.ovi.com/nps")]
    [System.Xml.Serialization.XmlRootAttribute("OperatorImsiPaymentInformation", Namespace = "http://payment.ovi.com/nps", IsNullable = false)]
    public class OperatorImsiPaymentInformationType
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string imsi { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string encImsi { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public OperatorIdType idType { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool idTypeSpecified { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string operatorName { get; set; }
    }
}

namespace Nokia.Payments.PaymentService.XmlData
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://payment.ovi.com/catalog")]
    [System.Xml.Serialization.XmlRootAttribute("Excluded", Namespace = "http://payment.ovi.com/catalog", IsNullable = false)]
    public class ExcludedType
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public PaymentMethodTypeType paymentMethodType { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool paymentMethodTypeSpecified { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public PaymentMethodCategoryType1 paymentMethodCategory { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool paymentMethodCategorySpecified { get; set; }
    }
}

namespace Nokia.Payments.PaymentService.XmlData
{
    using System;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "CardType", Namespace = "http://payment.ovi.com/ope")]
    public class CardType1
    {
        [System.Xml.Serialization.XmlElementAttribute()]
        public AddressType Address { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string addressId { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string cardNumber { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "date")]
        public DateTime expirationDate { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool expirationDateSpecified { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string cardSecurityCode { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "date")]
        public DateTime startDate { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool startDateSpecified { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string issueNumber { get; set; }
    }
}

namespace Nokia.Payments.PaymentService.XmlData
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://payment.ovi.com/nps")]
    [System.Xml.Serialization.XmlRootAttribute("OperatorSmsPaymentInformation", Namespace = "http://payment.ovi.com/nps", IsNullable = false)]
    public class OperatorSmsPaymentInformationType
    {
        [System.Xml.Serialization.XmlElementAttribute("Sms")]
        public SmsType[] Sms { get; set; }

        [System.Xml.Serialization.XmlElementAttribute()]
        public SmsType ConfirmationSms { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string shortCode { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string operatorName { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool confirmationRequired { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool confirmationRequiredSpecified { get; set; }
    }
}

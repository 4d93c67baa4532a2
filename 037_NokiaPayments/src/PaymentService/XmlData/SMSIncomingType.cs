using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Nokia.Payments.PaymentService.XmlData
{
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://payment.ovi.com/ope")]
    public class SMSIncomingType 
    {
        
        private SMSMessageType[] sMSMessageField;
        
        private int messagesNotMatchingFilterField;
        
        private bool messagesNotMatchingFilterFieldSpecified;
        
        [XmlElementAttribute("SMSMessage")]
        public SMSMessageType[] SMSMessage
        {
            get
            {
                return this.sMSMessageField;
            }
            set
            {
                this.sMSMessageField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public int messagesNotMatchingFilter
        {
            get
            {
                return this.messagesNotMatchingFilterField;
            }
            set
            {
                this.messagesNotMatchingFilterField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool messagesNotMatchingFilterSpecified
        {
            get
            {
                return this.messagesNotMatchingFilterFieldSpecified;
            }
            set
            {
                this.messagesNotMatchingFilterFieldSpecified = value;
            }
        }
    }
}

using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Nokia.Payments.PaymentService.XmlData
{
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://payment.ovi.com/ope")]
    public class SMSMessageType 
    {
        
        private System.DateTime timestampField;
        
        private bool timestampFieldSpecified;
        
        private string fromNumberField;
        
        private string messageContentField;
        
        [XmlAttributeAttribute()]
        public System.DateTime timestamp
        {
            get
            {
                return this.timestampField;
            }
            set
            {
                this.timestampField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool timestampSpecified
        {
            get
            {
                return this.timestampFieldSpecified;
            }
            set
            {
                this.timestampFieldSpecified = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string fromNumber
        {
            get
            {
                return this.fromNumberField;
            }
            set
            {
                this.fromNumberField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string messageContent
        {
            get
            {
                return this.messageContentField;
            }
            set
            {
                this.messageContentField = value;
            }
        }
    }
}

using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Nokia.Payments.PaymentService.XmlData
{
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://payment.ovi.com/ope")]
    public class SMSOutgoingType 
    {
        
        private System.DateTime timestampField;
        
        private bool timestampFieldSpecified;
        
        private SMSSendStatusType sendStatusField;
        
        private bool sendStatusFieldSpecified;
        
        private string sendStatusCodeField;
        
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
        public SMSSendStatusType sendStatus
        {
            get
            {
                return this.sendStatusField;
            }
            set
            {
                this.sendStatusField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool sendStatusSpecified
        {
            get
            {
                return this.sendStatusFieldSpecified;
            }
            set
            {
                this.sendStatusFieldSpecified = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string sendStatusCode
        {
            get
            {
                return this.sendStatusCodeField;
            }
            set
            {
                this.sendStatusCodeField = value;
            }
        }
    }
}

using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Nokia.Payments.PaymentService.XmlData
{
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://payment.ovi.com/ope")]
    public class SMSInfoType 
    {
        
        private SMSOutgoingType outgoingField;
        
        private SMSIncomingType incomingField;
        
        public SMSOutgoingType Outgoing
        {
            get
            {
                return this.outgoingField;
            }
            set
            {
                this.outgoingField = value;
            }
        }
        
        public SMSIncomingType Incoming
        {
            get
            {
                return this.incomingField;
            }
            set
            {
                this.incomingField = value;
            }
        }
    }
}

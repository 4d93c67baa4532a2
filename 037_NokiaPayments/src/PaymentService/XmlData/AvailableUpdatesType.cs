using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Nokia.Payments.PaymentService.XmlData
{
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://payment.ovi.com/ope")]
    public class AvailableUpdatesType 
    {
        
        private ClientUpdateType clientUpdateField;
        
        private AvailableUpdatesResultType resultField;
        
        public ClientUpdateType ClientUpdate
        {
            get
            {
                return this.clientUpdateField;
            }
            set
            {
                this.clientUpdateField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public AvailableUpdatesResultType result
        {
            get
            {
                return this.resultField;
            }
            set
            {
                this.resultField = value;
            }
        }
    }
}

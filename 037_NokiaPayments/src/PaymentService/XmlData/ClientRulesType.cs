using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Nokia.Payments.PaymentService.XmlData
{
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://payment.ovi.com/ope")]
    public class ClientRulesType 
    {
        
        private int pollingIntervalField;
        
        private bool pollingIntervalFieldSpecified;
        
        [XmlAttributeAttribute()]
        public int pollingInterval
        {
            get
            {
                return this.pollingIntervalField;
            }
            set
            {
                this.pollingIntervalField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool pollingIntervalSpecified
        {
            get
            {
                return this.pollingIntervalFieldSpecified;
            }
            set
            {
                this.pollingIntervalFieldSpecified = value;
            }
        }
    }
}

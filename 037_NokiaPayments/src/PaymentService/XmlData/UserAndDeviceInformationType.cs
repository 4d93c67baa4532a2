using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Nokia.Payments.PaymentService.XmlData
{
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://payment.ovi.com/ope")]
    public class UserAndDeviceInformationType 
    {
        
        private string accountIdField;
        
        private string imeiField;
        
        private string imsiField;
        
        [XmlAttributeAttribute()]
        public string accountId
        {
            get
            {
                return this.accountIdField;
            }
            set
            {
                this.accountIdField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string imei
        {
            get
            {
                return this.imeiField;
            }
            set
            {
                this.imeiField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string imsi
        {
            get
            {
                return this.imsiField;
            }
            set
            {
                this.imsiField = value;
            }
        }
    }
}

using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Nokia.Payments.PaymentService.XmlData
{
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://payment.ovi.com/ope")]
    public class AuthInfoType 
    {
        
        private string errCodeField;
        
        private int httpStatusField;
        
        private bool httpStatusFieldSpecified;
        
        private string aPNField;
        
        [XmlAttributeAttribute()]
        public string errCode
        {
            get
            {
                return this.errCodeField;
            }
            set
            {
                this.errCodeField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public int httpStatus
        {
            get
            {
                return this.httpStatusField;
            }
            set
            {
                this.httpStatusField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool httpStatusSpecified
        {
            get
            {
                return this.httpStatusFieldSpecified;
            }
            set
            {
                this.httpStatusFieldSpecified = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string APN
        {
            get
            {
                return this.aPNField;
            }
            set
            {
                this.aPNField = value;
            }
        }
    }
}

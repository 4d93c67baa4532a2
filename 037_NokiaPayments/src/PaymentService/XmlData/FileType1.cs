using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Nokia.Payments.PaymentService.XmlData
{
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(TypeName="FileType", Namespace="http://payment.ovi.com/ope")]
    public class FileType1 
    {
        
        private string urlField;
        
        private string sizeField;
        
        private string checksumField;
        
        [XmlAttributeAttribute()]
        public string url
        {
            get
            {
                return this.urlField;
            }
            set
            {
                this.urlField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string size
        {
            get
            {
                return this.sizeField;
            }
            set
            {
                this.sizeField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string checksum
        {
            get
            {
                return this.checksumField;
            }
            set
            {
                this.checksumField = value;
            }
        }
    }
}

using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Nokia.Payments.PaymentService.XmlData
{
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://payment.ovi.com/ope")]
    [XmlRootAttribute("UserAndDeviceInformationRequest", Namespace="http://payment.ovi.com/ope", IsNullable=false)]
    public class UserAndDeviceInformationRequestType 
    {
        
        private ServiceType1 serviceField;
        
        private TestType testField;
        
        private CustomerInformationType customerInformationField;
        
        private string requestIdField;
        
        public ServiceType1 Service
        {
            get
            {
                return this.serviceField;
            }
            set
            {
                this.serviceField = value;
            }
        }
        
        public TestType Test
        {
            get
            {
                return this.testField;
            }
            set
            {
                this.testField = value;
            }
        }
        
        public CustomerInformationType CustomerInformation
        {
            get
            {
                return this.customerInformationField;
            }
            set
            {
                this.customerInformationField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string requestId
        {
            get
            {
                return this.requestIdField;
            }
            set
            {
                this.requestIdField = value;
            }
        }
    }
}

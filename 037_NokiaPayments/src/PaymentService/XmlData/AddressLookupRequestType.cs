using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Nokia.Payments.PaymentService.XmlData
{
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://payment.ovi.com/ope")]
    [XmlRootAttribute("AddressLookupRequest", Namespace="http://payment.ovi.com/ope", IsNullable=false)]
    public class AddressLookupRequestType 
    {
        
        private ServiceType1 serviceField;
        
        private PurchaseSessionType purchaseSessionField;
        
        private CustomerInformationType customerInformationField;
        
        private PostCodeType postCodeField;
        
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
        
        public PurchaseSessionType PurchaseSession
        {
            get
            {
                return this.purchaseSessionField;
            }
            set
            {
                this.purchaseSessionField = value;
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
        
        public PostCodeType PostCode
        {
            get
            {
                return this.postCodeField;
            }
            set
            {
                this.postCodeField = value;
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

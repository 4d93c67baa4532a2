using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Nokia.Payments.PaymentService.XmlData
{
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://payment.ovi.com/ope")]
    [XmlRootAttribute("ProductRestorationRequest", Namespace="http://payment.ovi.com/ope", IsNullable=false)]
    public class ProductRestorationRequestType 
    {
        
        private ServiceType1 serviceField;
        
        private PurchaseSessionType purchaseSessionField;
        
        private TestType testField;
        
        private ProductsType productsField;
        
        private CustomerInformationType customerInformationField;
        
        private DeviceAuthenticationType deviceAuthenticationField;
        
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
        
        public ProductsType Products
        {
            get
            {
                return this.productsField;
            }
            set
            {
                this.productsField = value;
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
        
        public DeviceAuthenticationType DeviceAuthentication
        {
            get
            {
                return this.deviceAuthenticationField;
            }
            set
            {
                this.deviceAuthenticationField = value;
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

using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Nokia.Payments.PaymentService.XmlData
{
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://payment.ovi.com/ope")]
    [XmlRootAttribute("AddressLookupResponse", Namespace="http://payment.ovi.com/ope", IsNullable=false)]
    public class AddressLookupResponseType 
    {
        
        private ServiceType1 serviceField;
        
        private PurchaseSessionType purchaseSessionField;
        
        private CustomerInformationType customerInformationField;
        
        private PostCodeType postCodeField;
        
        private string requestIdField;
        
        private AddressLookupResultType resultField;
        
        private string errorTextField;
        
        private string errorTitleField;
        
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
        
        [XmlAttributeAttribute()]
        public AddressLookupResultType result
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
        
        [XmlAttributeAttribute()]
        public string errorText
        {
            get
            {
                return this.errorTextField;
            }
            set
            {
                this.errorTextField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string errorTitle
        {
            get
            {
                return this.errorTitleField;
            }
            set
            {
                this.errorTitleField = value;
            }
        }
    }
}

using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Nokia.Payments.PaymentService.XmlData
{
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://payment.ovi.com/ope")]
    [XmlRootAttribute("PaymentStatusResponse", Namespace="http://payment.ovi.com/ope", IsNullable=false)]
    public class PaymentStatusResponseType 
    {
        
        private PaymentType paymentField;
        
        private ProductsType productsField;
        
        private PaymentInstrumentType paymentInstrumentField;
        
        private ServiceType1 serviceField;
        
        private PurchaseSessionType purchaseSessionField;
        
        private IncludeInformationType includeInformationField;
        
        private CustomerInformationType customerInformationField;
        
        private ClientRulesType clientRulesField;
        
        private string requestIdField;
        
        private PaymentStatusResultType resultField;
        
        private string errorTextField;
        
        private string errorTitleField;
        
        private PaymentRedirectStatusType redirectStatusField;
        
        private bool redirectStatusFieldSpecified;

        [XmlElementAttribute(Namespace="http://payment.ovi.com/nps")]
        public PaymentType Payment
        {
            get
            {
                return this.paymentField;
            }
            set
            {
                this.paymentField = value;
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
        
        public PaymentInstrumentType PaymentInstrument
        {
            get
            {
                return this.paymentInstrumentField;
            }
            set
            {
                this.paymentInstrumentField = value;
            }
        }
        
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
        
        public IncludeInformationType IncludeInformation
        {
            get
            {
                return this.includeInformationField;
            }
            set
            {
                this.includeInformationField = value;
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
        
        public ClientRulesType ClientRules
        {
            get
            {
                return this.clientRulesField;
            }
            set
            {
                this.clientRulesField = value;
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
        public PaymentStatusResultType result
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
        
        [XmlAttributeAttribute()]
        public PaymentRedirectStatusType redirectStatus
        {
            get
            {
                return this.redirectStatusField;
            }
            set
            {
                this.redirectStatusField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool redirectStatusSpecified
        {
            get
            {
                return this.redirectStatusFieldSpecified;
            }
            set
            {
                this.redirectStatusFieldSpecified = value;
            }
        }
    }
}

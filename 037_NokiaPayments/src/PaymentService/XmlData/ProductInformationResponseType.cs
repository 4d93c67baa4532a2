using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;
namespace Nokia.Payments.PaymentService.XmlData
{
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(TypeName="ProductInformationResponseType", Namespace="http://payment.ovi.com/catalog")]
    [XmlRootAttribute("ProductInformationResponse", Namespace="http://payment.ovi.com/catalog", IsNullable=false)]
    public class ProductInformationResponseType1
    {
        
        private ServiceType3 serviceField;
        
        private LocaleType2 localeField;
        
        private ClientType clientField;
        
        private ProductsType2 productsField;
        
        private DiscountType discountField;
        
        private ProductInformationResultType1 resultField;
        
        private bool resultFieldSpecified;
        
        public ServiceType3 Service {
            get {
                return this.serviceField;
            }
            set {
                this.serviceField = value;
            }
        }
        
        public LocaleType2 Locale {
            get {
                return this.localeField;
            }
            set {
                this.localeField = value;
            }
        }
        
        public ClientType Client {
            get {
                return this.clientField;
            }
            set {
                this.clientField = value;
            }
        }
        
        public ProductsType2 Products {
            get {
                return this.productsField;
            }
            set {
                this.productsField = value;
            }
        }
        
        public DiscountType Discount {
            get {
                return this.discountField;
            }
            set {
                this.discountField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public ProductInformationResultType1 result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool resultSpecified {
            get {
                return this.resultFieldSpecified;
            }
            set {
                this.resultFieldSpecified = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://payment.ovi.com/catalog")]
    public class DiscountType
    {
        
        private ProductsType2 productsField;
        
        private string idField;
        
        private decimal amountField;
        
        private bool amountFieldSpecified;
        
        public ProductsType2 Products {
            get {
                return this.productsField;
            }
            set {
                this.productsField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public decimal amount {
            get {
                return this.amountField;
            }
            set {
                this.amountField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool amountSpecified {
            get {
                return this.amountFieldSpecified;
            }
            set {
                this.amountFieldSpecified = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://payment.ovi.com/catalog")]
    [XmlRootAttribute("ProductDeliveryInformationRequest", Namespace="http://payment.ovi.com/catalog", IsNullable=false)]
    public class ProductDeliveryInformationRequestType
    {
        
        private ServiceType3 serviceField;
        
        private TestType2 testField;
        
        private LocaleType2 localeField;
        
        private ClientType clientField;
        
        private PurchaseTransactionType purchaseTransactionField;
        
        private ProductsType2 productsField;
        
        public ServiceType3 Service {
            get {
                return this.serviceField;
            }
            set {
                this.serviceField = value;
            }
        }
        
        public TestType2 Test {
            get {
                return this.testField;
            }
            set {
                this.testField = value;
            }
        }
        
        public LocaleType2 Locale {
            get {
                return this.localeField;
            }
            set {
                this.localeField = value;
            }
        }
        
        public ClientType Client {
            get {
                return this.clientField;
            }
            set {
                this.clientField = value;
            }
        }
        
        public PurchaseTransactionType PurchaseTransaction {
            get {
                return this.purchaseTransactionField;
            }
            set {
                this.purchaseTransactionField = value;
            }
        }
        
        public ProductsType2 Products {
            get {
                return this.productsField;
            }
            set {
                this.productsField = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://payment.ovi.com/catalog")]
    public class PurchaseTransactionType
    {
        private string idField;
        private PurchaseTransactionResultType resultField;
        private bool resultFieldSpecified;

        [XmlAttributeAttribute()]
        public string id
        {
            get
            {
                return idField;
            }
            set
            {
                idField = value;
            }
        }

        [XmlAttributeAttribute()]
        public PurchaseTransactionResultType result
        {
            get
            {
                return resultField;
            }
            set
            {
                resultField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool resultSpecified
        {
            get
            {
                return resultFieldSpecified;
            }
            set
            {
                resultFieldSpecified = value;
            }
        }
    }
}

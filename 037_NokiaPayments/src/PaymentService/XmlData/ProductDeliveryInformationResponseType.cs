using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;
namespace Nokia.Payments.PaymentService.XmlData
{
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://payment.ovi.com/catalog")]
    [XmlRootAttribute("ProductDeliveryInformationResponse", Namespace="http://payment.ovi.com/catalog", IsNullable=false)]
    public class ProductDeliveryInformationResponseType
    {
        
        private ServiceType3 serviceField;
        
        private LocaleType2 localeField;
        
        private ClientType clientField;
        
        private PurchaseTransactionType purchaseTransactionField;
        
        private ProductsType2 productsField;
        
        private ProductDeliveryQueryResultType resultField;
        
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
        
        [XmlAttributeAttribute()]
        public ProductDeliveryQueryResultType result {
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
}

using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;
namespace Nokia.Payments.PaymentService.XmlData
{
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://payment.ovi.com/catalog")]
    [XmlRootAttribute("DiscountInformationResponse", Namespace="http://payment.ovi.com/catalog", IsNullable=false)]
    public class DiscountInformationResponseType
    {
        
        private LocaleType2 localeField;
        
        private DiscountsType discountsField;
        
        private System.DateTime startingFromField;
        
        private bool startingFromFieldSpecified;
        
        private DiscountPrecedenceOrderType precedenceOrderField;

        private CurrencyCodeType currencyField;

        private DiscountInformationResultType resultField;
        
        public LocaleType2 Locale {
            get {
                return this.localeField;
            }
            set {
                this.localeField = value;
            }
        }
        
        public DiscountsType Discounts {
            get {
                return this.discountsField;
            }
            set {
                this.discountsField = value;
            }
        }
        
        [XmlAttributeAttribute(DataType="date")]
        public System.DateTime startingFrom {
            get {
                return this.startingFromField;
            }
            set {
                this.startingFromField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool startingFromSpecified {
            get {
                return this.startingFromFieldSpecified;
            }
            set {
                this.startingFromFieldSpecified = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public DiscountPrecedenceOrderType precedenceOrder {
            get {
                return this.precedenceOrderField;
            }
            set {
                this.precedenceOrderField = value;
            }
        }

        [XmlAttributeAttribute()]
        public CurrencyCodeType currency {
            get {
                return this.currencyField;
            }
            set {
                this.currencyField = value;
            }
        }

        [XmlAttributeAttribute()]
        public DiscountInformationResultType result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://payment.ovi.com/catalog")]
    public class DiscountsType
    {
        
        private DiscountDescriptorType discountDescriptorField;
        
        private string idField;
        
        private string amountField;
        
        public DiscountDescriptorType DiscountDescriptor {
            get {
                return this.discountDescriptorField;
            }
            set {
                this.discountDescriptorField = value;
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
        
        [XmlAttributeAttribute(DataType="integer")]
        public string amount {
            get {
                return this.amountField;
            }
            set {
                this.amountField = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://payment.ovi.com/catalog")]
    public class DiscountDescriptorType
    {
        
        private TriggerSetType triggerSetField;
        
        private TargetSetType targetSetField;
        
        private System.DateTime validUntilField;
        
        private bool validUntilFieldSpecified;
        
        public TriggerSetType TriggerSet {
            get {
                return this.triggerSetField;
            }
            set {
                this.triggerSetField = value;
            }
        }
        
        public TargetSetType TargetSet {
            get {
                return this.targetSetField;
            }
            set {
                this.targetSetField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public System.DateTime validUntil {
            get {
                return this.validUntilField;
            }
            set {
                this.validUntilField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool validUntilSpecified {
            get {
                return this.validUntilFieldSpecified;
            }
            set {
                this.validUntilFieldSpecified = value;
            }
        }
    }
        
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://payment.ovi.com/catalog")]
    public class TriggerSetType
    {
        
        private ProductSelectorType productSelectorField;
        
        private DiscountTriggerBasisType basisField;
        
        private bool basisFieldSpecified;
        
        private SetOperationType operationField;
        
        private bool operationFieldSpecified;
        
        private int minimumSizeField;
        
        private bool minimumSizeFieldSpecified;
        
        public ProductSelectorType ProductSelector {
            get {
                return this.productSelectorField;
            }
            set {
                this.productSelectorField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public DiscountTriggerBasisType basis {
            get {
                return this.basisField;
            }
            set {
                this.basisField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool basisSpecified {
            get {
                return this.basisFieldSpecified;
            }
            set {
                this.basisFieldSpecified = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public SetOperationType operation {
            get {
                return this.operationField;
            }
            set {
                this.operationField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool operationSpecified {
            get {
                return this.operationFieldSpecified;
            }
            set {
                this.operationFieldSpecified = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public int minimumSize {
            get {
                return this.minimumSizeField;
            }
            set {
                this.minimumSizeField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool minimumSizeSpecified {
            get {
                return this.minimumSizeFieldSpecified;
            }
            set {
                this.minimumSizeFieldSpecified = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://payment.ovi.com/catalog")]
    public class ProductSelectorType
    {
        
        private SelectorFunctionType operationField;
        
        private bool operationFieldSpecified;
        
        private ProductAttributeType attributeField;
        
        private bool attributeFieldSpecified;
        
        private string valueField;
        
        private ProductSelectorResultType resultField;
        
        private bool resultFieldSpecified;
        
        [XmlAttributeAttribute()]
        public SelectorFunctionType operation {
            get {
                return this.operationField;
            }
            set {
                this.operationField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool operationSpecified {
            get {
                return this.operationFieldSpecified;
            }
            set {
                this.operationFieldSpecified = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public ProductAttributeType attribute {
            get {
                return this.attributeField;
            }
            set {
                this.attributeField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool attributeSpecified {
            get {
                return this.attributeFieldSpecified;
            }
            set {
                this.attributeFieldSpecified = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public ProductSelectorResultType result {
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
    public class TargetSetType
    {
        
        private ProductSelectorType productSelectorField;
        
        private SetOperationType operationField;
        
        private bool operationFieldSpecified;
        
        private int maximumSizeField;
        
        private bool maximumSizeFieldSpecified;
        
        private DiscountTargetOrderType orderField;
        
        private bool orderFieldSpecified;
        
        public ProductSelectorType ProductSelector {
            get {
                return this.productSelectorField;
            }
            set {
                this.productSelectorField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public SetOperationType operation {
            get {
                return this.operationField;
            }
            set {
                this.operationField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool operationSpecified {
            get {
                return this.operationFieldSpecified;
            }
            set {
                this.operationFieldSpecified = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public int maximumSize {
            get {
                return this.maximumSizeField;
            }
            set {
                this.maximumSizeField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool maximumSizeSpecified {
            get {
                return this.maximumSizeFieldSpecified;
            }
            set {
                this.maximumSizeFieldSpecified = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public DiscountTargetOrderType order {
            get {
                return this.orderField;
            }
            set {
                this.orderField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool orderSpecified {
            get {
                return this.orderFieldSpecified;
            }
            set {
                this.orderFieldSpecified = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://payment.ovi.com/catalog")]
    [XmlRootAttribute("Images", Namespace="http://payment.ovi.com/catalog", IsNullable=false)]
    public class ImagesType
    {
        
        private ImageType[] imageField;
        
        [XmlElementAttribute("Image")]
        public ImageType[] Image {
            get {
                return this.imageField;
            }
            set {
                this.imageField = value;
            }
        }
    }
}

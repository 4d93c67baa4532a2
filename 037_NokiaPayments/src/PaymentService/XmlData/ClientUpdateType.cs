using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Nokia.Payments.PaymentService.XmlData
{
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://payment.ovi.com/ope")]
    public class ClientUpdateType 
    {
        
        private VariantType variantField;
        
        private ClientUpdateResultType resultField;
        
        private string clientApplicationField;
        
        private string platformField;
        
        private bool forcedField;
        
        private bool forcedFieldSpecified;
        
        private string clientVersionField;
        
        private string clientApplicationChangeField;
        
        private string messageKeyField;
        
        public VariantType Variant
        {
            get
            {
                return this.variantField;
            }
            set
            {
                this.variantField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public ClientUpdateResultType result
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
        public string clientApplication
        {
            get
            {
                return this.clientApplicationField;
            }
            set
            {
                this.clientApplicationField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string platform
        {
            get
            {
                return this.platformField;
            }
            set
            {
                this.platformField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public bool forced
        {
            get
            {
                return this.forcedField;
            }
            set
            {
                this.forcedField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool forcedSpecified
        {
            get
            {
                return this.forcedFieldSpecified;
            }
            set
            {
                this.forcedFieldSpecified = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string clientVersion
        {
            get
            {
                return this.clientVersionField;
            }
            set
            {
                this.clientVersionField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string clientApplicationChange
        {
            get
            {
                return this.clientApplicationChangeField;
            }
            set
            {
                this.clientApplicationChangeField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string messageKey
        {
            get
            {
                return this.messageKeyField;
            }
            set
            {
                this.messageKeyField = value;
            }
        }
    }
}

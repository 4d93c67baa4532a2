using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;
namespace Nokia.Payments.PaymentService.XmlData
{
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://payment.ovi.com/catalog")]
    [XmlRootAttribute("DiscountInformationRequest", Namespace="http://payment.ovi.com/catalog", IsNullable=false)]
    public class DiscountInformationRequestType
    {
        
        private LocaleType2 localeField;
        
        private System.DateTime startingFromField;
        
        private bool startingFromFieldSpecified;
        
        public LocaleType2 Locale {
            get {
                return this.localeField;
            }
            set {
                this.localeField = value;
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
    }
}

using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;
namespace Nokia.Payments.PaymentService.XmlData
{
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(TypeName="PropertiesType", Namespace="http://payment.ovi.com/catalog")]
    [XmlRootAttribute("Properties", Namespace="http://payment.ovi.com/catalog", IsNullable=false)]
    public class PropertiesType1
    {
        
        private PropertyType1[] propertyField;
        
        [XmlElementAttribute("Property")]
        public PropertyType1[] Property {
            get {
                return this.propertyField;
            }
            set {
                this.propertyField = value;
            }
        }
    }
}

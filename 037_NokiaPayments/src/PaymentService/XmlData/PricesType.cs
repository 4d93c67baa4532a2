using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Nokia.Payments.PaymentService.XmlData
{
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://payment.ovi.com/ope")]
    [XmlRootAttribute("Prices", Namespace="http://payment.ovi.com/ope", IsNullable=false)]
    public class PricesType 
    {
        
        private PriceType[] priceField;
        
        [XmlElementAttribute("Price")]
        public PriceType[] Price
        {
            get
            {
                return this.priceField;
            }
            set
            {
                this.priceField = value;
            }
        }
    }
}

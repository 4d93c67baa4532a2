using System.ComponentModel;
using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Utilities;
using System;
using System.Xml.Serialization;

namespace Nokia.OPE.OpeLib.Models.DataTypes.AddCard
{
    /// <summary>
    /// Supported payment method
    /// </summary>
    [XmlRoot]
	public class PaymentMethod
    {
        /// <summary>
        /// Display name
        /// </summary>
        [XmlAttribute("displayName")]
        public string DisplayName { get; set; }

        /// <summary>
        /// Card payment method name
        /// </summary>
        [XmlIgnore]
		public CardPaymentMethodName? Type { get; set; }

        /// <summary>
        /// Card payment method name as string
        /// </summary>
        [XmlAttribute("type")]
        [BrowsableAttribute(false)]
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public string TypeString
        {
            // Returns null for an unset Type so the "type" attribute is dropped on write.
            get
            {
                if (!Type.HasValue)
                {
                    return null;
                }
                return Type.StringValueOf();
            }
            // Null is ignored, so Type keeps its earlier value. When the reply has no "type"
            // attribute, Type stays null and callers must check HasValue.
            set
            {
                if (value != null)
                {
                    Type = value.EnumValueOf<CardPaymentMethodName>();
                }
            }
        }

        /// <summary>
        /// Validation of payment method
        /// </summary>
        [XmlElement]
		public PaymentMethodValidation Validation { get; set; }

        /// <summary>
        /// Required credit card data
        /// </summary>
        [XmlElement]
		public PaymentMethodRequired Required { get; set; }
    }
}

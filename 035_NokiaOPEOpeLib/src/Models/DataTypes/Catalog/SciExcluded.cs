/*
 * Records an exclusion by payment method category, read from either of two attributes. Both parse
 * into the same enum type but fill separate properties: paymentMethodCategory goes into
 * PaymentMethodCategory and paymentMethodType into PaymentMethodType. Each hidden string wrapper
 * converts attribute text to the enum on reading and back on writing, returning null when its enum
 * is unset so that attribute is omitted. Nothing here copies one property into the other, so a
 * caller reading only one of them sees nothing from the other attribute.
 */
using System.ComponentModel;
using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Utilities;
using System;
using System.Xml.Serialization;

namespace Nokia.OPE.OpeLib.Models.DataTypes.Catalog
{
    /// <summary>
    /// SciExcluded
    /// </summary>
    [XmlRoot("Excluded", Namespace="http://payment.ovi.com/catalog")]
    public class SciExcluded
    {
        /// <summary>
        /// PaymentMethodCategory
        /// </summary>
        [XmlIgnore]
		public PaymentMethodCategory? PaymentMethodCategory { get; set; }

        /// <summary>
        /// PaymentMethodCategory as string
        /// </summary>
        [XmlAttribute("paymentMethodCategory")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public string PaymentMethodCategoryString
        {
            get {
                if (!PaymentMethodCategory.HasValue)
                {
                    return null;
                }
                return PaymentMethodCategory.StringValueOf();
            }
            set {
                // Null is ignored, so an earlier category survives a null assignment.
                if (value != null)
                {
                    PaymentMethodCategory = value.EnumValueOf<PaymentMethodCategory>();
                }
            }
        }

        /// <summary>
        /// Obsolete, replaced by paymentMethodCategory
        /// </summary>
        [XmlIgnore]
		public PaymentMethodCategory? PaymentMethodType { get; set; }

        /// <summary>
        /// PaymentMethodType as string
        /// </summary>
        [XmlAttribute("paymentMethodType")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public string PaymentMethodTypeString
        {
            get {
                if (!PaymentMethodType.HasValue)
                {
                    return null;
                }
                return PaymentMethodType.StringValueOf();
            }
            set {
                if (value != null)
                {
                    // This parses into the same enum as PaymentMethodCategory but stores the
                    // result only in PaymentMethodType.
                    PaymentMethodType = value.EnumValueOf<PaymentMethodCategory>();
                }
            }
        }
    }
}

/*
 * Describes one price as an XML element with its amount, tax, net and gross figures, tax labels,
 * the payment method category and type it applies to, and whether tax is included. Every number,
 * flag and enum is a nullable property that XmlSerializer ignores and reaches through a hidden
 * string attribute converting via XmlExtensions, so unset values stay null rather than becoming
 * zero or false. Display-ready formatted strings are separate attributes that nothing here derives
 * or checks. Excluded entries from the catalog namespace can follow as repeated child elements.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Models.DataTypes.Catalog;
using Nokia.OPE.OpeLib.Utilities;

namespace Nokia.OPE.OpeLib.Models.DataTypes.OPE
{
    /// <summary>
    /// With no name given, the root element takes the class name, Price.
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute]
    public class Price
    {
        /// <summary>
        /// Null means the amount attribute was absent. A present value such as amount="4.99"
        /// reaches AmountString's setter, which hands the text to XmlExtensions.ToDecimal and
        /// stores what it returns.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public decimal? Amount { get; set; }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [System.Xml.Serialization.XmlAttributeAttribute("amount")]
        [Browsable(false)]
        public string AmountString
        {
            get
            {
                return Amount.ToXmlString();
            }

            set
            {
                // A null string is ignored rather than clearing Amount, so once the decimal is set
                // this setter can replace it but never remove it.
                if (value != null)
                {
                    Amount = XmlExtensions.ToDecimal(value);
                }
            }
        }

        /// <summary>
        /// Tax, TaxRate, NetPrice and GrossPrice are stored independently; no code here computes
        /// any of them from another or from Amount.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public decimal? Tax { get; set; }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [System.Xml.Serialization.XmlAttributeAttribute("tax")]
        [Browsable(false)]
        public string TaxString
        {
            get
            {
                return Tax.ToXmlString();
            }

            set
            {
                if (value != null)
                {
                    Tax = XmlExtensions.ToDecimal(value);
                }
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute]
        public decimal? TaxRate { get; set; }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [System.Xml.Serialization.XmlAttributeAttribute("taxRate")]
        [Browsable(false)]
        public string TaxRateString
        {
            get
            {
                return TaxRate.ToXmlString();
            }

            set
            {
                if (value != null)
                {
                    TaxRate = XmlExtensions.ToDecimal(value);
                }
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute("taxName")]
        public string TaxName { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute("taxTitle")]
        public string TaxTitle { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute]
        public decimal? NetPrice { get; set; }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [System.Xml.Serialization.XmlAttributeAttribute("netPrice")]
        [Browsable(false)]
        public string NetPriceString
        {
            get
            {
                return NetPrice.ToXmlString();
            }

            set
            {
                if (value != null)
                {
                    NetPrice = XmlExtensions.ToDecimal(value);
                }
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute]
        public decimal? GrossPrice { get; set; }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [System.Xml.Serialization.XmlAttributeAttribute("grossPrice")]
        [Browsable(false)]
        public string GrossPriceString
        {
            get
            {
                return GrossPrice.ToXmlString();
            }

            set
            {
                if (value != null)
                {
                    GrossPrice = XmlExtensions.ToDecimal(value);
                }
            }
        }

        /// <summary>
        /// The property has the same name as its enum type, so in the setter's cast C# treats
        /// PaymentMethodCategory as the enum type.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public PaymentMethodCategory? PaymentMethodCategory { get; set; }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [System.Xml.Serialization.XmlAttributeAttribute("paymentMethodCategory")]
        [Browsable(false)]
        public string PaymentMethodCategoryString
        {
            get
            {
                // An unset category returns null so that XmlSerializer omits the
                // paymentMethodCategory attribute.
                if (!PaymentMethodCategory.HasValue)
                {
                    return null;
                }

                return XmlExtensions.StringValueOf(PaymentMethodCategory);
            }

            set
            {
                if (value != null)
                {
                    PaymentMethodCategory = (PaymentMethodCategory)XmlExtensions.EnumValueOf<PaymentMethodCategory>(value);
                }
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute]
        public PaymentMethodType? PaymentMethodType { get; set; }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [System.Xml.Serialization.XmlAttributeAttribute("paymentMethodType")]
        [Browsable(false)]
        public string PaymentMethodTypeString
        {
            get
            {
                if (!PaymentMethodType.HasValue)
                {
                    return null;
                }

                return XmlExtensions.StringValueOf(PaymentMethodType);
            }

            set
            {
                if (value != null)
                {
                    PaymentMethodType = (PaymentMethodType)XmlExtensions.EnumValueOf<PaymentMethodType>(value);
                }
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute]
        public bool? PriceIncludesTax { get; set; }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [System.Xml.Serialization.XmlAttributeAttribute("priceIncludesTax")]
        [Browsable(false)]
        public string PriceIncludesTaxString
        {
            get
            {
                // Returns whatever ToXmlString makes of the nullable flag, the same route the
                // numeric getters take.
                return PriceIncludesTax.ToXmlString();
            }

            set
            {
                if (value != null)
                {
                    PriceIncludesTax = XmlExtensions.ToBoolean(value);
                }
            }
        }

        /// <summary>
        /// Formatted strings are stored as received and are not updated when Amount, Tax, NetPrice
        /// or GrossPrice change.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("amountFormatted")]
        public string AmountFormatted { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute("taxFormatted")]
        public string TaxFormatted { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute("netPriceFormatted")]
        public string NetPriceFormatted { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute("grossPriceFormatted")]
        public string GrossPriceFormatted { get; set; }

        /// <summary>
        /// Each SciExcluded becomes its own Excluded element in the catalog namespace, directly
        /// under Price with no wrapping element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Excluded", Namespace = "http://payment.ovi.com/catalog")]
        public List<SciExcluded> ExcludedList { get; set; }
    }
}

/*
 * Describes one product as an XML element. It carries a lookup result, identifiers, info lines,
 * delivery and restore flags, content area and type, validity end, price and tax figures with
 * formatted texts, product class and DRM kind. It also holds nested catalog elements, a purchase
 * ticket and a list of Price elements. Every enum, flag, number and date is a nullable property
 * that XmlSerializer ignores and reaches through a hidden string attribute converting via
 * XmlExtensions. An absent attribute leaves its property null, and a null given to a string setter
 * keeps the old value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Models.DataTypes.Catalog;
using Nokia.OPE.OpeLib.Utilities;

namespace Nokia.OPE.OpeLib.Models.DataTypes.OPE
{
    /// <summary>
    /// The class name supplies the root element name, Product.
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute]
    public class Product
    {
        /// <summary>
        /// Null when the result attribute is missing, and the getter below then returns null so the
        /// attribute is left out on output.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public ProductResult? Result { get; set; }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [System.Xml.Serialization.XmlAttributeAttribute("result")]
        [Browsable(false)]
        public string ResultString
        {
            get
            {
                if (!Result.HasValue)
                {
                    return null;
                }

                return XmlExtensions.StringValueOf(Result);
            }

            set
            {
                if (value != null)
                {
                    // The attribute text goes through XmlExtensions.EnumValueOf<ProductResult>,
                    // and the returned value is cast to ProductResult before it is stored.
                    Result = (ProductResult)XmlExtensions.EnumValueOf<ProductResult>(value);
                }
            }
        }

        /// <summary>
        /// Identifier attributes are plain strings with no parsing or validation here.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("id")]
        public string Id { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute("instance")]
        public string Instance { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute("parentId")]
        public string ParentId { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute("infoLine1")]
        public string InfoLine1 { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute("infoLine2")]
        public string InfoLine2 { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute("infoLine3")]
        public string InfoLine3 { get; set; }

        /// <summary>
        /// RestoreFlag and DirectDelivery are tri-state: null when the attribute is absent,
        /// otherwise whatever XmlExtensions.ToBoolean returns.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public bool? RestoreFlag { get; set; }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [System.Xml.Serialization.XmlAttributeAttribute("restoreFlag")]
        [Browsable(false)]
        public string RestoreFlagString
        {
            get
            {
                // Getter output comes from ToXmlString on the nullable bool, the same helper the
                // numeric getters use.
                return RestoreFlag.ToXmlString();
            }

            set
            {
                if (value != null)
                {
                    RestoreFlag = XmlExtensions.ToBoolean(value);
                }
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute]
        public bool? DirectDelivery { get; set; }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [System.Xml.Serialization.XmlAttributeAttribute("directDelivery")]
        [Browsable(false)]
        public string DirectDeliveryString
        {
            get
            {
                return DirectDelivery.ToXmlString();
            }

            set
            {
                if (value != null)
                {
                    DirectDelivery = XmlExtensions.ToBoolean(value);
                }
            }
        }

        /// <summary>
        /// ContentArea and ContentType have the same names as their enum types, so inside the
        /// setters' casts those names resolve to the types.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public ContentArea? ContentArea { get; set; }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [System.Xml.Serialization.XmlAttributeAttribute("contentArea")]
        [Browsable(false)]
        public string ContentAreaString
        {
            get
            {
                // Returning null for an unset ContentArea keeps the contentArea attribute off the
                // output.
                if (!ContentArea.HasValue)
                {
                    return null;
                }

                return XmlExtensions.StringValueOf(ContentArea);
            }

            set
            {
                if (value != null)
                {
                    ContentArea = (ContentArea)XmlExtensions.EnumValueOf<ContentArea>(value);
                }
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute]
        public ContentType? ContentType { get; set; }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [System.Xml.Serialization.XmlAttributeAttribute("contentType")]
        [Browsable(false)]
        public string ContentTypeString
        {
            get
            {
                if (!ContentType.HasValue)
                {
                    return null;
                }

                return XmlExtensions.StringValueOf(ContentType);
            }

            set
            {
                if (value != null)
                {
                    ContentType = (ContentType)XmlExtensions.EnumValueOf<ContentType>(value);
                }
            }
        }

        /// <summary>
        /// Unlike the date strings on Payments, validUntil is parsed: the setter passes the text to
        /// XmlExtensions.ToDateTime, and the getter writes it back through ToXmlString.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public DateTime? ValidUntil { get; set; }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [System.Xml.Serialization.XmlAttributeAttribute("validUntil")]
        [Browsable(false)]
        public string ValidUntilString
        {
            get
            {
                return ValidUntil.ToXmlString();
            }

            set
            {
                if (value != null)
                {
                    ValidUntil = XmlExtensions.ToDateTime(value);
                }
            }
        }

        /// <summary>
        /// This decimal property has the same name as the Price class in this namespace.
        /// PriceString reaches it through this.Price. List&lt;Price&gt; at the bottom still names
        /// the class, because a type argument looks up only types.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public decimal? Price { get; set; }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [System.Xml.Serialization.XmlAttributeAttribute("price")]
        [Browsable(false)]
        public string PriceString
        {
            get
            {
                return this.Price.ToXmlString();
            }

            set
            {
                // Null is skipped so that an explicit null does not wipe a price already read.
                if (value != null)
                {
                    this.Price = XmlExtensions.ToDecimal(value);
                }
            }
        }

        /// <summary>
        /// PriceFormatted and the other Formatted attributes are stored text, never computed from
        /// or checked against the decimal values.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("priceFormatted")]
        public string PriceFormatted { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute]
        public bool? PriceIncludesTax { get; set; }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [System.Xml.Serialization.XmlAttributeAttribute("priceIncludesTax")]
        [Browsable(false)]
        public string PriceIncludesTaxString
        {
            get
            {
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
        /// Tax, TaxRate, NetPrice and GrossPrice are independent attributes; nothing here derives
        /// one from another, so changing Price leaves them as they were.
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

        [System.Xml.Serialization.XmlAttributeAttribute("taxTitle")]
        public string TaxTitle { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute("taxName")]
        public string TaxName { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute("taxFormatted")]
        public string TaxFormatted { get; set; }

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

        [System.Xml.Serialization.XmlAttributeAttribute("netPriceFormatted")]
        public string NetPriceFormatted { get; set; }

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

        [System.Xml.Serialization.XmlAttributeAttribute("grossPriceFormatted")]
        public string GrossPriceFormatted { get; set; }

        /// <summary>
        /// ProductClass follows the same nullable enum pattern, and an unset value returns null so
        /// that productClass is omitted.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public ProductClass? ProductClass { get; set; }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [System.Xml.Serialization.XmlAttributeAttribute("productClass")]
        [Browsable(false)]
        public string ProductClassString
        {
            get
            {
                if (!ProductClass.HasValue)
                {
                    return null;
                }

                return XmlExtensions.StringValueOf(ProductClass);
            }

            set
            {
                if (value != null)
                {
                    ProductClass = (ProductClass)XmlExtensions.EnumValueOf<ProductClass>(value);
                }
            }
        }

        /// <summary>
        /// Named DrmProtection but typed DrmType, so the cast below names the enum type explicitly
        /// rather than relying on a shared name.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public DrmType? DrmProtection { get; set; }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [System.Xml.Serialization.XmlAttributeAttribute("drmProtection")]
        [Browsable(false)]
        public string DrmProtectionString
        {
            get
            {
                if (!DrmProtection.HasValue)
                {
                    return null;
                }

                return XmlExtensions.StringValueOf(DrmProtection);
            }

            set
            {
                if (value != null)
                {
                    DrmProtection = (DrmType)XmlExtensions.EnumValueOf<DrmType>(value);
                }
            }
        }

        /// <summary>
        /// Each nested catalog object becomes a child element named after its property, in the
        /// catalog namespace, and stays null when that element is absent.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://payment.ovi.com/catalog")]
        public SciDevice Device { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://payment.ovi.com/catalog")]
        public SciDeliveryInformation DeliveryInformation { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://payment.ovi.com/catalog")]
        public SciTimeLicense TimeLicense { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://payment.ovi.com/catalog")]
        public SciShortDescription ShortDescription { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://payment.ovi.com/catalog")]
        public SciDescription Description { get; set; }

        /// <summary>
        /// XmlArray plus XmlArrayItem wraps the images: an Images element in the catalog namespace
        /// holds one Image element per SciImage, unlike the unwrapped Excluded list on Price.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("Image", Namespace = "http://payment.ovi.com/catalog")]
        [System.Xml.Serialization.XmlArrayAttribute(Namespace = "http://payment.ovi.com/catalog")]
        public List<SciImage> Images { get; set; }

        /// <summary>
        /// Properties uses the same wrapped layout, with one Property element per SciProperty.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("Property", Namespace = "http://payment.ovi.com/catalog")]
        [System.Xml.Serialization.XmlArrayAttribute(Namespace = "http://payment.ovi.com/catalog")]
        public List<SciProperty> Properties { get; set; }

        /// <summary>
        /// No namespace is given, so the element is written in the containing default namespace
        /// under its property name.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute]
        public PurchaseTicketInformation PurchaseTicketInformation { get; set; }

        /// <summary>
        /// A wrapped list: a Prices element holds one element per Price, named by XmlSerializer's
        /// default from the item type since no XmlArrayItem is given.
        /// </summary>
        [System.Xml.Serialization.XmlArrayAttribute]
        public List<Price> Prices { get; set; }
    }
}

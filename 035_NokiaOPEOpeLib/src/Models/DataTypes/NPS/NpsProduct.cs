namespace Nokia.OPE.OpeLib.Models.DataTypes.NPS
{
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using General;
    using Utilities;

    /// <summary>
    /// The Product message is the only child element of the payment message and it cannot occur more than once 
    /// within a single payment message. It represents a product to be purchased and has several content attributes.
    /// </summary>
    [XmlRoot("Product", Namespace = "http://payment.ovi.com/nps")]
    public class NpsProduct
    {
        /// <summary>
        /// Typed product result. It is serialized through ResultString.
        /// </summary>
        [XmlIgnore]
        public ProductResult? Result { get; set; }

        [XmlAttribute("result")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
        public string ResultString
        {
            get
            {
                // A null Result drops the result attribute from the output instead of writing an
                // empty value.
                return Result != null ? ((ProductResult)Result).StringValueOf() : null;
            }
            set
            {
                if (value != null)
                {
                    Result = value.EnumValueOf<ProductResult>();
                }
            }
        }

        /// <summary>
        /// Product identifier as raw attribute text.
        /// </summary>
        [XmlAttribute("id")]
        public string Id { get; set; }

        /// <summary>
        /// Typed price. Decimal avoids binary rounding of money values such as 0.1, and PriceString
        /// carries the text.
        /// </summary>
        [XmlIgnore]
        public decimal? Price { get; set; }

        [XmlAttribute("price")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
        public string PriceString
        {
            get
            {
                // Formatting goes through ToXmlString, so price, tax, net and gross all share one
                // text format.
                return Price.ToXmlString();
            }
            set
            {
                if (value != null)
                {
                    // The text is parsed by ToDecimal. Null text skips parsing and keeps the
                    // existing Price.
                    var decimalValue = value.ToDecimal();
                    Price = decimalValue;
                }
            }
        }

        /// <summary>
        /// Typed tax amount. It stays separate from Price; whether Price already contains it is
        /// told by PriceIncludesTax.
        /// </summary>
        [XmlIgnore]
        public decimal? Tax { get; set; }

        [XmlAttribute("tax")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
        public string TaxString
        {
            get
            {
                // Null Tax goes through ToXmlString like the other decimal attributes.
                return Tax.ToXmlString();
            }
            set
            {
                if (value != null)
                {
                    var decimalValue = value.ToDecimal();
                    Tax = decimalValue;
                }
            }

        }

        /// <summary>
        /// Typed flag saying whether Price already contains Tax. For example, with price 10.00, tax
        /// 2.00 and true, the tax is inside the 10.00.
        /// </summary>
        [XmlIgnore]
        public bool? PriceIncludesTax { get; set; }

        [XmlAttribute("priceIncludesTax")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
        public string PriceIncludesTaxString
        {
            get
            {
                // Boolean text comes from ToXmlString, the same as the other flags.
                return PriceIncludesTax.ToXmlString();
            }
            set
            {
                if (value != null)
                {
                    var booleanValue = value.ToBoolean();
                    PriceIncludesTax = booleanValue;
                }
            }
        }


        /// <summary>
        /// Defines the name of the tax applicable to the price of a product
        /// </summary>
        [XmlAttribute("taxName")]
        public string TaxName { get; set; }
        /// <summary>
        /// A textual title for the tax applicable to the price of the product
        /// </summary>
        [XmlAttribute("taxTitle")]
        public string TaxTitle { get; set; }

        /// <summary>
        /// Net price of the product
        /// </summary>
        [XmlIgnore]
        public decimal? NetPrice { get; set; }

        /// <summary>
        /// String shadow for netPrice. No check ties it to Price, Tax or GrossPrice; each attribute
        /// is stored as sent.
        /// </summary>
        [XmlAttribute("netPrice")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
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
                    // Parsed by ToDecimal only when text is present.
                    var decimalValue = value.ToDecimal();
                    NetPrice = decimalValue;
                }
            }
        }

        /// <summary>
        /// Gross price of the product
        /// </summary>
        [XmlIgnore]
        public decimal? GrossPrice { get; set; }

        /// <summary>
        /// String shadow for grossPrice. It is independent of NetPrice here; nothing computes one
        /// from the other.
        /// </summary>
        [XmlAttribute("grossPrice")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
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
                    // Null text skips parsing and leaves GrossPrice as it was.
                    var decimalValue = value.ToDecimal();
                    GrossPrice = decimalValue;
                }
            }
        }

        /// <summary>
        /// Typed content area. Its attribute text is carried by ContentAreaString.
        /// </summary>
        [XmlIgnore]
        public ContentArea? ContentArea { get; set; }

        [XmlAttribute("contentArea")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
        public string ContentAreaString
        {
            get
            {
                // The enum type name qualifies the cast because the property is also named
                // ContentArea.
                return ContentArea != null ? ((ContentArea)ContentArea).StringValueOf() : null;
            }
            set
            {
                if (value != null)
                {
                    ContentArea = value.EnumValueOf<ContentArea>();
                }
            }
        }

        /// <summary>
        /// Typed content type, serialized through ContentTypeString.
        /// </summary>
        [XmlIgnore]
        public ContentType? ContentType { get; set; }

        [XmlAttribute("contentType")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
        public string ContentTypeString
        {
            get
            {
                // The cast uses the enum type, which has the same name as the property. A null
                // value omits the contentType attribute.
                return ContentType != null ? ((ContentType)ContentType).StringValueOf() : null;
            }
            set
            {
                if (value != null)
                {
                    ContentType = value.EnumValueOf<ContentType>();
                }
            }
        }

        /// <summary>
        /// Free-text info lines, passed through unchanged.
        /// </summary>
        [XmlAttribute("infoLine1")]
        public string InfoLine1 { get; set; }

        [XmlAttribute("infoLine2")]
        public string InfoLine2 { get; set; }

        [XmlAttribute("infoLine3")]
        public string InfoLine3 { get; set; }

        /// <summary>
        /// Parent product id
        /// </summary>
        [XmlAttribute("parentId")]
        public string ParentId { get; set; }

        /// <summary>
        /// Vendor specific product identifier
        /// </summary>
        [XmlAttribute("externalVendorProductId")]
        public string ExternalVendorProductId { get; set; }

        /// <summary>
        /// Typed directDelivery flag. DirectDeliveryString carries its text.
        /// </summary>
        [XmlIgnore]
        public bool? DirectDelivery { get; set; }

        [XmlAttribute("directDelivery")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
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
                    // The flag is parsed by ToBoolean only when the attribute text is present.
                    var booleanValue = value.ToBoolean();
                    DirectDelivery = booleanValue;
                }
            }
        }

        /// <summary>
        /// Typed product class. It is excluded from XML and written through ProductClassString.
        /// </summary>
        [XmlIgnore]
        public ProductClass? ProductClass { get; set; }

        /// <summary>
        /// Identifies the product type for certain service orders.
        /// </summary>
        [XmlAttribute("productClass")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
        public string ProductClassString
        {
            get
            {
                // The enum type qualifies the cast because the property name matches it.
                return ProductClass != null ? ((ProductClass)ProductClass).StringValueOf() : null;
            }
            set
            {
                if (value != null)
                {
                    ProductClass = value.EnumValueOf<ProductClass>();
                }
            }

        }
        /// <summary>
        /// This message contains Digital Rights Management license data provided by the payment service for 
        /// products downloaded with pull download and push download variants of Trial in device transaction flow
        /// </summary>
        [XmlElement(Namespace = "http://payment.ovi.com/nps")]
        public NpsDevice Device { get; set; }
        /// <summary>
        /// This message contains data from the Time License sent by the payment service for products downloaded 
        /// with pull download and push download variants of Trial in device transaction flow
        /// </summary>
        [XmlElement(Namespace = "http://payment.ovi.com/nps")]
        public NpsTimeLicense TimeLicense { get; set; }
        /// <summary>
        /// This message contains product specific information.
        /// </summary>
        [XmlElement(Namespace = "http://payment.ovi.com/nps")]
        public NpsShortDescription ShortDescription { get; set; }
        /// <summary>
        /// This message contains product specific information.
        /// </summary>
        [XmlElement(Namespace = "http://payment.ovi.com/nps")]
        public NpsDescription Description { get; set; }
        /// <summary>
        /// This message can contain zero or more price point properties.
        /// </summary>
        [XmlArray(Namespace = "http://payment.ovi.com/nps")]
        public List<NpsProperty> Properties { get; set; }
    }

}

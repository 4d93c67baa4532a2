namespace Nokia.OPE.OpeLib.Models.DataTypes.NPS
{
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using General;
    using Utilities;

    /// <summary>
    /// PaymentMethodInformation is the top-level message sent from the PCIS to the user agent and contains all the
    /// information that the user agent requires initiating a purchase
    /// This message contains information about payment methods and the status of the authorization request. 
    /// The PaymentMethodInformation message always precedes the PaymentInstrument message. The values for 
    /// result attributes of following messages depend on the PaymentMethodInformation result attribute value.
    ///</summary>
    [XmlRoot("PaymentMethodInformation", Namespace = "http://payment.ovi.com/nps")]
    public class NpsPaymentMethodInformation
    {
        /// <summary>
        /// Typed result of the payment method information. The result attribute on the wire is
        /// carried by ResultString.
        /// </summary>
        [XmlIgnore]
        public PaymentMethodResult? Result { get; set; }

        /// <summary>
        /// Hidden string shadow for the result attribute. A null return leaves the attribute out of
        /// serialized output.
        /// </summary>
        [XmlAttribute("result")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
        public string ResultString
        {
            get
            {
                return Result != null ? ((PaymentMethodResult)Result).StringValueOf() : null;
            }
            set
            {
                // Null text keeps the current Result, so deserializing onto an existing object
                // does not wipe it.
                if (value != null)
                {
                    Result = value.EnumValueOf<PaymentMethodResult>();
                }
            }

        }

        /// <summary>
        /// The textual title of the payment method
        /// </summary>
        /// <remarks>Only exists in the type Other.</remarks>
        [XmlAttribute("title")]
        public string Title { get; set; }
        /// <summary>
        /// The textual title of the payment method which gets displayed in the payment flow if the partner 
        /// has not defined a value for the method's title attribute
        /// </summary>
        /// <remarks>Only exists in the type Other.</remarks>
        [XmlAttribute("defaultTitle")]
        public string DefaultTitle { get; set; }
        /// <summary>
        /// An optional textual description of the payment method
        /// </summary>
        [XmlAttribute("description")]
        public string Description { get; set; }

        /// <summary>
        /// Typed category. It is serialized through CategoryString because nullable enums cannot be
        /// XML attributes.
        /// </summary>
        [XmlIgnore]
        public PaymentMethodCategory? Category { get; set; }

        [XmlAttribute("category")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
        public string CategoryString
        {
            get
            {
                return Category != null ? ((PaymentMethodCategory)Category).StringValueOf() : null;
            }
            set
            {
                if (value != null)
                {
                    Category = value.EnumValueOf<PaymentMethodCategory>();
                }
            }
        }

        /// <summary>
        /// Typed payment method type. Its attribute text is read and written by TypeString.
        /// </summary>
        [XmlIgnore]
        public PaymentMethodType? Type { get; set; }

        [XmlAttribute("type")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
        public string TypeString
        {
            get
            {
                // Enum text comes from StringValueOf, so the XML spelling follows that mapping
                // rather than the C# member name.
                return Type != null ? ((PaymentMethodType)Type).StringValueOf() : null;
            }
            set
            {
                if (value != null)
                {
                    Type = value.EnumValueOf<PaymentMethodType>();
                }
            }

        }
        
        /// <summary>
        /// Kept as raw text with no numeric parsing. Sorting on it compares strings, so "10" sorts
        /// before "9".
        /// </summary>
        [XmlAttribute("sortOrder")]
        public string SortOrder { get; set; }

        /// <summary>
        /// Transaction data that is sent back to the client.
        /// </summary>
        [XmlElement(Namespace = "http://payment.ovi.com/nps")]
        public NpsTransaction Transaction { get; set; }
        /// <summary>
        /// Amounts block for the authorization, read and written as a child element in the nps
        /// namespace.
        /// </summary>
        [XmlElement(Namespace = "http://payment.ovi.com/nps")]
        public NpsAuthorizationAmounts AuthorizationAmounts { get; set; }
        /// <summary>
        /// This message defines the currency, mobile commerce identifier and validation code for a currency 
        /// that the product is priced in
        /// </summary>
        [XmlArray(Namespace = "http://payment.ovi.com/nps"), XmlArrayItem("Currency", Namespace = "http://payment.ovi.com/nps")]
        public List<NpsCurrency> SupportedCurrencies { get; set; }
        /// <summary>
        /// This message represents a product category – currently only game category is supported.
        /// </summary>
        [XmlArray(Namespace = "http://payment.ovi.com/nps"), XmlArrayItem("ProductCategory", Namespace = "http://payment.ovi.com/nps")]
        public List<NpsProductCategory> SupportedProductCategories { get; set; }
        /// <summary>
        /// This message represents the designated payment provider for this payment method.
        /// </summary>
        [XmlElement(Namespace = "http://payment.ovi.com/nps")]
        public NpsPaymentProvider PaymentProvider { get; set; }
        /// <summary>
        /// This message provides additional information about the payment proceeding initiated via this payment 
        /// method to be shown to the user before being redirected to the PSP.
        /// </summary>
        [XmlElement(Namespace = "http://payment.ovi.com/nps")]
        public NpsPaymentProviderMessage PaymentProviderMessage { get; set; }
        /// <summary>
        /// Parameters for PSP customization
        /// </summary>
        [XmlArray(Namespace = "http://payment.ovi.com/nps"), XmlArrayItem("PspSetting", Namespace = "http://payment.ovi.com/nps")]
        public List<NpsPspSetting> PspCustomizations { get; set; }
        /// <summary>
        /// Each list serializes as its own wrapper element named after the property, with Filter
        /// items. The wrapper is omitted only while the list is null.
        /// </summary>
        [XmlArray(Namespace = "http://payment.ovi.com/nps"), XmlArrayItem("Filter", Namespace = "http://payment.ovi.com/nps")]
        public List<NpsFilter> IncludeFilter { get; set; }
        /// <summary>
        /// Uses the same Filter item name as IncludeFilter. Only the wrapper element name,
        /// ExcludeFilter, tells the two lists apart.
        /// </summary>
        [XmlArray(Namespace = "http://payment.ovi.com/nps"), XmlArrayItem("Filter", Namespace = "http://payment.ovi.com/nps")]
        public List<NpsFilter> ExcludeFilter { get; set; }
        /// <summary>
        /// Separate typed element named IncludeFilters, distinct from the IncludeFilter list above.
        /// Both can appear in the same message.
        /// </summary>
        [XmlElement("IncludeFilters", Namespace = "http://payment.ovi.com/nps")]
        public NpsIncludeFilters IncludeFilters { get; set; }
        /// <summary>
        /// ExcludeFilters element, independent of the ExcludeFilter list. Both are kept so that
        /// either shape can be read.
        /// </summary>
        [XmlElement("ExcludeFilters", Namespace = "http://payment.ovi.com/nps")]
        public NpsExcludeFilters ExcludeFilters { get; set; }
    }
}

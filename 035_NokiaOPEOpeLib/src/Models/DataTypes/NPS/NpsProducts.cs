namespace Nokia.OPE.OpeLib.Models.DataTypes.NPS
{
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using General;
    using Utilities;

    /// <summary>
    /// The Products message that contains an attribute which defined the currency for the prices in the Product messages,
    /// as well as Product XML elements.
    /// </summary>
    [XmlRoot("Products", Namespace = "http://payment.ovi.com/nps")]
    public class NpsProducts
    {
        /// <summary>
        /// Typed result for the whole product list. ResultString carries it as an attribute.
        /// </summary>
        [XmlIgnore]
        public ProductsResult? Result { get; set; }

        [XmlAttribute("result")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
        public string ResultString
        {
            get
            {
                // A null Result writes no result attribute.
                return Result != null ? ((ProductsResult)Result).StringValueOf() : null;
            }
            set
            {
                if (value != null)
                {
                    Result = value.EnumValueOf<ProductsResult>();
                }
            }

        }

        /// <summary>
        /// Typed currency that applies to every price in ProductList. The prices themselves carry
        /// no currency.
        /// </summary>
        [XmlIgnore]
        public CurrencyCode? Currency { get; set; }

        [XmlAttribute("currency")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
        public string CurrencyString
        {
            get
            {
                // The currency code text comes from StringValueOf, not from the enum member name.
                return Currency != null ? ((CurrencyCode)Currency).StringValueOf() : null;
            }
            set
            {
                if (value != null)
                {
                    // Null leaves Currency unchanged.
                    Currency = value.EnumValueOf<CurrencyCode>();
                }
            }

        }

        /// <summary>
        /// The product that is owned by the partner
        /// </summary>
        /// <remarks>Only exists in the Partner Plugin</remarks>
        [XmlElement("Product", Namespace = "http://payment.ovi.com/nps")]
        public List<NpsProduct> ProductList { get; set; }
    }
}

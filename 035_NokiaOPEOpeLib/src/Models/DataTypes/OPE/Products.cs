/*
 * Maps a product list reply to XML. The currency and result attributes are read and written
 * through hidden string proxies over nullable enum properties, and each Product child element
 * becomes one list entry.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Utilities;

namespace Nokia.OPE.OpeLib.Models.DataTypes.OPE
{
    [XmlRoot]
    public class Products
    {
        [XmlIgnore]
        public CurrencyCode? CurrencyCode { get; set; }

        /// <summary>
        /// A null CurrencyCode gives null, so the currency attribute is left out on write. A null
        /// string leaves CurrencyCode unset on read.
        /// </summary>
        [XmlAttribute("currency")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public string CurrencyCodeString
        {
            get { return CurrencyCode != null ? CurrencyCode.StringValueOf() : null; }
            set { if (value != null) CurrencyCode = value.EnumValueOf<General.CurrencyCode>(); }
        }

        [XmlIgnore]
        public ProductsResult? Result { get; set; }

        [XmlAttribute("result")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public string ResultString
        {
            get { return Result != null ? Result.StringValueOf() : null; }
            set { if (value != null) Result = value.EnumValueOf<ProductsResult>(); }
        }

        [XmlAttribute("promotionCode")]
        public string PromotionCode { get; set; }

        /// <summary>
        /// With XmlElement on a list, Product elements sit directly under Products with no wrapping
        /// element.
        /// </summary>
        [XmlElement]
        public List<Product> Product { get; set; }
    }
}

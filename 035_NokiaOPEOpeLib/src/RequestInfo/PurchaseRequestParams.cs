/*
 * Input for a purchase: product, price, currency, whether the price already includes tax, and a
 * subscription flag.
 */
#region

using System.Xml.Serialization;
using Nokia.OPE.OpeLib.General;

#endregion

namespace Nokia.OPE.OpeLib.RequestInfo
{
    [XmlRoot]
    public class PurchaseRequestParams : RequestParams
    {
        [XmlAttribute("currencyCode")]
        public CurrencyCode CurrencyCode { get; set; }

        /// <summary>
        /// PurchaseRequestBuilder reads this flag to choose between the subscription purchase
        /// address and the ordinary one.
        /// </summary>
        [XmlAttribute("isSubscription")]
        public bool IsSubscription { get; set; }

        [XmlAttribute("price")]
        public decimal Price { get; set; }

        [XmlAttribute("priceIncludesTax")]
        public bool PriceIncludesTax { get; set; }

        [XmlAttribute("productId")]
        public string ProductId { get; set; }
    }
}

/*
 * Input for a purchase authorization, with every value serialized as an XML attribute.
 */
#region

using System.Xml.Serialization;
using Nokia.OPE.OpeLib.General;

#endregion

namespace Nokia.OPE.OpeLib.RequestInfo
{
    [XmlRoot]
    public class PurchaseAuthorizationRequestParams : RequestParams
    {
        [XmlAttribute("cardSecurityCode")]
        public string CardSecurityCode { get; set; }

        [XmlAttribute("currencyCode")]
        public CurrencyCode CurrencyCode { get; set; }

        /// <summary>
        /// XmlSerializer writes decimal attributes culture-independently, so 4.99 appears as "4.99"
        /// whatever the machine's locale.
        /// </summary>
        [XmlAttribute("price")]
        public decimal Price { get; set; }

        [XmlAttribute("priceIncludesTax")]
        public bool PriceIncludesTax { get; set; }

        [XmlAttribute("productId")]
        public string ProductId { get; set; }

        [XmlAttribute("storedInstrumentId")]
        public string StoredInstrumentId { get; set; }
    }
}

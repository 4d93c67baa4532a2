using Newtonsoft.Json.Linq;

namespace Nokia.Music.Private.Types.Account
{
    /// <summary>
    /// One way to pay for an offering: a price for a period (ISO 8601 duration), with the price
    /// already formatted for display by the service.
    /// </summary>
    public sealed class Package
    {
        public string Id { get; set; }

        public double PriceValue { get; set; }

        public string PriceCurrency { get; set; }

        public string PriceFormattedValue { get; set; }

        public string DurationIso { get; set; }

        /// <summary>
        /// Whether the user may buy this package now (the service's "canacquire"; offered packages
        /// can be bought unless the service says otherwise).
        /// </summary>
        public bool CanAcquire { get; set; }

        public static Package FromJToken(JToken token)
        {
            if (token == null || token.Type != JTokenType.Object)
            {
                return null;
            }

            JToken price = token["price"];
            return new Package
            {
                Id = token.Value<string>("id"),
                PriceValue = price != null && price.Type == JTokenType.Object ? price.Value<double?>("value") ?? 0 : 0,
                PriceCurrency = price != null && price.Type == JTokenType.Object ? price.Value<string>("valueunit") : null,
                PriceFormattedValue = price != null && price.Type == JTokenType.Object ? price.Value<string>("formatted") : null,
                DurationIso = token.Value<string>("duration"),
                CanAcquire = token.Value<bool?>("canacquire") ?? true,
            };
        }
    }
}

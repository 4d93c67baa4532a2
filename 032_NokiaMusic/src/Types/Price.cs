using System.Globalization;
using Newtonsoft.Json.Linq;

namespace Nokia.Music.Types
{
    /// <summary>
    /// The price of a product in its currency.
    /// </summary>
    public sealed class Price
    {
        public Price()
        {
        }

        public Price(double value, string currency)
        {
            this.Value = value;
            this.Currency = currency;
        }

        public double Value { get; set; }

        /// <summary>
        /// ISO currency code, e.g. "GBP".
        /// </summary>
        public string Currency { get; set; }

        public override string ToString()
        {
            return this.Value.ToString("0.00", CultureInfo.InvariantCulture) + " " + this.Currency;
        }

        internal JObject ToJToken()
        {
            return new JObject { { "value", this.Value }, { "currency", this.Currency } };
        }

        internal static Price FromJToken(JToken item)
        {
            if (item == null || item.Type != JTokenType.Object || item["value"] == null)
            {
                return null;
            }

            return new Price(item.Value<double>("value"), item.Value<string>("currency"));
        }
    }
}

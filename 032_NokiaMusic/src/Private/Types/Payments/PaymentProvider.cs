using Newtonsoft.Json.Linq;

namespace Nokia.Music.Private.Types.Payments
{
    /// <summary>
    /// A way to pay (e.g. operator billing) available in the user's territory: its id and name,
    /// its logo and how to poll its transactions.
    /// </summary>
    public sealed class PaymentProvider
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public PaymentProviderImages Images { get; set; }

        public PaymentProviderPolling Polling { get; set; }

        public static PaymentProvider FromJToken(JToken token)
        {
            if (token == null || token.Type != JTokenType.Object)
            {
                return null;
            }

            return new PaymentProvider
            {
                Id = token.Value<string>("id"),
                Name = token.Value<string>("name"),
                Images = PaymentProviderImages.FromJToken(token["images"]),
                Polling = PaymentProviderPolling.FromJToken(token["polling"]),
            };
        }
    }
}

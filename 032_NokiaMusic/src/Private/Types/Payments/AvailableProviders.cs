using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Nokia.Music.Private.Types.Payments
{
    /// <summary>
    /// The payment providers available to the user and the ids of all providers the service
    /// supports.
    /// </summary>
    public sealed class AvailableProviders
    {
        public AvailableProviders()
        {
            Available = new List<PaymentProvider>();
            SupportedPaymentProviders = new List<string>();
        }

        public IList<PaymentProvider> Available { get; set; }

        public IList<string> SupportedPaymentProviders { get; set; }

        public static AvailableProviders FromJToken(JToken token)
        {
            if (token == null || token.Type != JTokenType.Object)
            {
                return null;
            }

            JArray available = token["available"] as JArray;
            JArray supported = token["supported"] as JArray;
            return new AvailableProviders
            {
                Available = available != null ? available.Select(PaymentProvider.FromJToken).Where(p => p != null).ToList() : new List<PaymentProvider>(),
                SupportedPaymentProviders = supported != null ? supported.Select(s => (string)s).Where(s => s != null).ToList() : new List<string>(),
            };
        }
    }
}

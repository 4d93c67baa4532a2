using System;
using Newtonsoft.Json.Linq;

namespace Nokia.Music.Private.Types.Payments
{
    /// <summary>
    /// A payment provider's logo in its sizes.
    /// </summary>
    public sealed class PaymentProviderImages
    {
        public Uri Small { get; set; }

        public Uri Large { get; set; }

        public static PaymentProviderImages FromJToken(JToken token)
        {
            if (token == null || token.Type != JTokenType.Object)
            {
                return null;
            }

            return new PaymentProviderImages { Small = ReadUri(token, "small"), Large = ReadUri(token, "large") };
        }

        private static Uri ReadUri(JToken token, string key)
        {
            string value = token.Value<string>(key);
            Uri uri;
            return !string.IsNullOrEmpty(value) && Uri.TryCreate(value, UriKind.Absolute, out uri) ? uri : null;
        }
    }
}

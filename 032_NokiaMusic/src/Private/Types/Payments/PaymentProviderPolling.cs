using Newtonsoft.Json.Linq;

namespace Nokia.Music.Private.Types.Payments
{
    /// <summary>
    /// How to poll a provider's transaction: every IntervalSecs seconds, for at most TimeOutSecs.
    /// </summary>
    public sealed class PaymentProviderPolling
    {
        public int IntervalSecs { get; set; }

        public int TimeOutSecs { get; set; }

        public static PaymentProviderPolling FromJToken(JToken token)
        {
            if (token == null || token.Type != JTokenType.Object)
            {
                return null;
            }

            return new PaymentProviderPolling
            {
                IntervalSecs = token.Value<int?>("intervalsecs") ?? 0,
                TimeOutSecs = token.Value<int?>("timeoutsecs") ?? 0,
            };
        }
    }
}

/*
 * Holds the start, expiry time and expiry day of a subscription, read from JSON date values.
 */
using System;
using Newtonsoft.Json.Linq;

namespace Nokia.Music.Private.Types.Account
{
    public sealed class SubscriptionValidity
    {
        public DateTime Starts { get; set; }

        public DateTime Expires { get; set; }

        public DateTime ExpiryDay { get; set; }

        /// <summary>
        /// Expects a non-null token. Subscription calls this only when "validity" is present, and
        /// otherwise builds an empty instance.
        /// </summary>
        internal static SubscriptionValidity FromJToken(JToken token)
        {
            return new SubscriptionValidity()
                {
                    Starts = token.Value<DateTime>("starts"),
                    Expires = token.Value<DateTime>("expires"),
                    ExpiryDay = token.Value<DateTime>("expiryday"),
                };
        }
    }
}

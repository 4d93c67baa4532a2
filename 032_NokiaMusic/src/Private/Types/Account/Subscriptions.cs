using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using Nokia.Music.Internal;

namespace Nokia.Music.Private.Types.Account
{
    /// <summary>
    /// The subscription offerings of the user's territory (each with the user's subscriptions to
    /// it) and the up-sell configuration, as the service sends them with the user's home view.
    /// </summary>
    public sealed class Subscriptions
    {
        public Subscriptions()
        {
            Offerings = new List<Offering>();
            Upsells = new Upsells();
        }

        public List<Offering> Offerings { get; set; }

        public Upsells Upsells { get; set; }

        public static Subscriptions FromJToken(JToken token, IMusicClientSettings settings = null)
        {
            if (token == null || token.Type != JTokenType.Object)
            {
                return null;
            }

            JArray offerings = token["offerings"] as JArray;
            return new Subscriptions
            {
                Offerings = offerings != null ? offerings.Select(o => Offering.FromJToken(o, settings)).Where(o => o != null).ToList() : new List<Offering>(),
                Upsells = Upsells.FromJToken(token["upsells"]),
            };
        }
    }
}

using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using Nokia.Music.Internal;
using Nokia.Music.Internal.Parsing;
using Nokia.Music.Private.Types.Config;

namespace Nokia.Music.Private.Types.Account
{
    /// <summary>
    /// A subscription plan the user can buy: its features, its packages (prices), its free trial
    /// and the user's own subscriptions to it.
    /// </summary>
    public sealed class Offering
    {
        public Offering()
        {
            Packages = new List<Package>();
        }

        public string Id { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// The product name shown to the user, and the description the app shows for it.
        /// </summary>
        public string ProductName { get; set; }

        public string ClientDescription { get; set; }

        public SubscriptionType Type { get; set; }

        public FeatureConfiguration Features { get; set; }

        public List<Subscription> Subscriptions { get; set; }

        public FreeTrial FreeTrial { get; set; }

        public List<Package> Packages { get; set; }

        public static Offering FromJToken(JToken token, IMusicClientSettings settings = null)
        {
            if (token == null || token.Type != JTokenType.Object)
            {
                return null;
            }

            JToken features = token["features"];
            JArray subscriptions = token["subscriptions"] as JArray;
            JArray packages = token["packages"] as JArray;
            return new Offering
            {
                Id = token.Value<string>("id"),
                Name = token.Value<string>("name"),
                ProductName = token.Value<string>("productname") ?? token.Value<string>("name"),
                ClientDescription = token.Value<string>("clientdescription"),
                Type = ParseHelper.ParseEnumOrDefault<SubscriptionType>(token.Value<string>("type"), SubscriptionType.Unknown),
                Features = features != null && features.Type == JTokenType.Object ? FeatureConfiguration.FromJToken(features) : null,
                Subscriptions = subscriptions != null ? subscriptions.Select(s => Subscription.FromJToken(s, settings)).Where(s => s != null).ToList() : null,
                FreeTrial = FreeTrial.FromJToken(token["freetrial"]),
                Packages = packages != null ? packages.Select(Package.FromJToken).Where(p => p != null).ToList() : new List<Package>(),
            };
        }
    }
}

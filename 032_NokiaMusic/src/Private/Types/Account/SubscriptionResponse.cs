/*
 * Parses the account summary JSON. The subscriptions array is passed to the shared array parser
 * together with Subscription.FromJToken and the settings, while credit, device and territory are
 * read from top-level keys.
 */
using System.Collections.Generic;

using Newtonsoft.Json.Linq;
using Nokia.Music.Commands;
using Nokia.Music.Internal;
using Nokia.Music.Internal.Parsing;
using Nokia.Music.Private.Types.Account;
using Nokia.Music.Types;

namespace Nokia.Music.Private.Types.Account
{
    public class SubscriptionResponse
    {
        public SubscriptionResponse()
        {
            // Gives a hand-built instance an empty list; FromJToken replaces it with the parser's
            // result.
            this.Subscriptions = new List<Subscription>();
        }

        public IList<Subscription> Subscriptions { get; set; }

        public Credit Credit { get; set; }

        public Device Device { get; set; }

        public string SubscriptionTerritory { get; set; }

        public static SubscriptionResponse FromJToken(JToken token, IMusicClientSettings settings = null)
        {
            // Credit is null when "credit" is missing, because Credit.FromJToken returns null for
            // a null token.
            return new SubscriptionResponse
            {
                Subscriptions = new ArrayJsonProcessor().ParseList<Subscription>(token.Value<JArray>("subscriptions"), null, Subscription.FromJToken, settings),
                // For this one do not need to parameterize the tokens, they are all top level
                Credit = Credit.FromJToken(token["credit"]),
                Device = Device.FromJToken(token["device"]),
                SubscriptionTerritory = token.Value<string>("subscriptionterritory")
            };
        }

    }
}

/*
 * Builds the "user" view, whose named response slots are each parsed into a property of this
 * instance. The view also sends device and network details as query parameters. The constructor
 * registers one parser per slot name, and each parser stores its result on this object. In the
 * code shown, these properties are assigned only through those mappings. CreateQueryParams extends
 * the base class's parameters with the caller-set device fields.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Nokia.Music.Commands;
using Nokia.Music.Private.Internal;
using Nokia.Music.Private.Types.Account;
using Nokia.Music.Private.Types.Config;
using Nokia.Music.Private.Types.Relationships;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Nokia.Music.Private.Views
{
    public class UserHomeView : View
    {
        public FeatureConfiguration DefaultFeatures { get; set; }
        public PremiumOfferings PremiumOfferings { get; set; }
        public MusicClientConfiguration Configuration { get; set; }
        public List<Relationship> TasteFavourites { get; set; }
        public List<KeyValuePair<string, string>> Variants { get; set; }

        /// <summary>
        /// The features the signed-in user has now, the territory the service placed them in,
        /// their profile, the subscription offerings and the payment providers of that territory.
        /// </summary>
        public FeatureConfiguration ActiveFeatures { get; set; }
        public string Territory { get; set; }
        public Profile Profile { get; set; }
        public Subscriptions Subscriptions { get; set; }
        public Nokia.Music.Private.Types.Payments.AvailableProviders AvailableProviders { get; set; }

        public bool IdentifyTerritory { get; set; }
        /// <summary>
        /// Manufacturer, model and the two network codes are read only by CreateQueryParams and
        /// become query parameters.
        /// </summary>
        public string Manufacturer { get; set; }
        public string Model { get; set; }
        public string Mcc { get; set; }
        public string Mnc { get; set; }
        public bool StoreNotFound { get; internal set; }

        public bool UseCallerIp { get; set; }

        internal override string ViewPath
        {
            get { return "user"; }
        }

        public UserHomeView()
        {
            // The comparer matches slot names regardless of case, so "tasteFavorites" also matches
            // "tastefavorites". The territory parser accepts either an object carrying a
            // "territory" field or a bare value: {"territory":"gb"} and "gb" both give "gb". The
            // variants slot goes through ParseVariantsJToken rather than a type's FromJToken.
            SlotParseMappings = new Dictionary<string, Action<JToken>>(StringComparer.OrdinalIgnoreCase)
            {
                { "defaultfeatures", token => DefaultFeatures = FeatureConfiguration.FromJToken(token) },
                { "premiumofferings", token => PremiumOfferings = Types.Account.PremiumOfferings.FromJToken(token) },
                { "config", token => Configuration = MusicClientConfiguration.FromJToken(token) },
                { "tasteFavorites", token => TasteFavourites = this.ParseNamedList<Relationship>(token, Relationship.FromJToken, "items") },
                { "variants", token => Variants = ParseVariantsJToken(token) },
                { "activefeatures", token => ActiveFeatures = FeatureConfiguration.FromJToken(token) },
                { "territory", token => Territory = token.Type == JTokenType.Object ? token.Value<string>("territory") : token.Value<string>() },
                { "profile", token => Profile = Profile.FromJToken(token, null) },
                { "subscriptions", token => Subscriptions = Types.Account.Subscriptions.FromJToken(token) },
                { "availableproviders", token => AvailableProviders = Types.Payments.AvailableProviders.FromJToken(token) }
            };
        }

        internal override List<KeyValuePair<string, string>> CreateQueryParams()
        {
            // Starts from the base class's parameters and appends these four fields and the flag
            // in this order.
            var list = base.CreateQueryParams();
            list.AddIfNotNull("manufacturer", this.Manufacturer);
            list.AddIfNotNull("model", this.Model);
            list.AddIfNotNull("mnc", this.Mnc);
            list.AddIfNotNull("mcc", this.Mcc);
            // A false flag passes null rather than the string "false".
            list.AddIfNotNull("usecallerip", this.UseCallerIp ? "true" : null);
            return list;
        }

        /// <summary>
        /// Reads the object nested under "variants" inside the slot token, so
        /// {"variants":{"a":"x"}} gives one pair a=x. A null token or a missing nested object
        /// returns an empty list, not null.
        /// </summary>
        private static List<KeyValuePair<string, string>> ParseVariantsJToken(JToken token)
        {
            var variantsList = new List<KeyValuePair<string, string>>();
            if (token != null)
            {
                var slotToken = token.SelectToken("variants");
                if (slotToken != null)
                {
                    // Round-trips the nested token through its JSON text so that it deserializes
                    // as a string-to-string dictionary.
                    var variants = JsonConvert.DeserializeObject<Dictionary<string, string>>(slotToken.ToString());
                    variantsList = variants.ToList();
                }
            }
            return variantsList;
        }
    }
}

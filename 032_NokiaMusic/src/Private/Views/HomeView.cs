/*
 * Describes the home view, which reads feature settings, premium offerings, client configuration,
 * featured collections and radio stations from named slots. The request carries device and network
 * identifiers as query parameters. A second constructor only records a store-not-found flag.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Nokia.Music.Commands;
using Nokia.Music.Internal.Parsing;
using Nokia.Music.Private.Internal;
using Nokia.Music.Private.Types.Account;
using Nokia.Music.Private.Types.Config;
using Nokia.Music.Types;

namespace Nokia.Music.Private.Views
{
    public class HomeView : View
    {
        public HomeView()
        {
            // The "FeaturedCollections" slot fills NewReleases, read from its
            // "musiccollectionlist" key.
            SlotParseMappings = new Dictionary<string, Action<JToken>>(StringComparer.OrdinalIgnoreCase) {
                { "defaultfeatures", token => DefaultFeatures = FeatureConfiguration.FromJToken(token)},
                { "premiumofferings", token => PremiumOfferings = Private.Types.Account.PremiumOfferings.FromJToken(token)},
                { "config", token => Configuration = MusicClientConfiguration.FromJToken(token)},
                { "FeaturedCollections", token => NewReleases = ParseNamedList(token, Product.FromJTokenPrivate, "musiccollectionlist") },
                { "radioStations", token => RadioStations = ParseNamedList(token, Mix.FromJTokenPrivate, "items") },
            };
        }

        /// <summary>
        /// This constructor sets only StoreNotFound and registers no slot handlers, unlike the
        /// parameterless constructor.
        /// </summary>
        public HomeView(bool storeNotFound)
        {
            this.StoreNotFound = storeNotFound;
        }

        public bool StoreNotFound { get; internal set; }
        public List<Product> NewReleases { get; set; }
        public FeatureConfiguration DefaultFeatures { get; set; }
        public PremiumOfferings PremiumOfferings { get; set; }
        public MusicClientConfiguration Configuration { get; set; }
        public List<Mix> RadioStations { get; set; }
        public bool IdentifyTerritory { get; set; }
        public string Manufacturer { get; set; }
        public string Model { get; set; }
        public string Mcc { get; set; }
        public string Mnc { get; set; }
        public bool UseCallerIp { get; set; }

        internal override string ViewPath
        {
            get { return "home"; }
        }

        internal override List<KeyValuePair<string, string>> CreateQueryParams()
        {
            // Starts from an empty list rather than base.CreateQueryParams(), so only the device
            // and network keys below are sent.
            var queryParams = new List<KeyValuePair<string, string>>();
            queryParams.AddIfNotNull("manufacturer", Manufacturer);
            queryParams.AddIfNotNull("model", Model);
            queryParams.AddIfNotNull("mnc", Mnc);
            queryParams.AddIfNotNull("mcc", Mcc);
            // Sends "true" only when UseCallerIp is set; when it is false, the key is omitted
            // rather than sent as "false".
            queryParams.AddIfNotNull("usecallerip", UseCallerIp ? "true" : null);
            return queryParams;
        }
    }
}

/*
 * Parses the app-wide client configuration from a JSON response and detects whether a newly
 * fetched configuration differs from a stored one. FromJToken reads territory, exclusivity and
 * overrides from the top of the document. It reads the remaining settings from the given token and
 * skips them when that token reports an error. HasChangedRelativeTo first compares scalar fields
 * and the null-ness of the two arrays, then compares the arrays themselves as sets.
 */
using System;
using Newtonsoft.Json.Linq;
using System.Linq;

namespace Nokia.Music.Private.Types.Config
{
    public class MusicClientConfiguration
    {
        public bool HasError { get; set; }

        public string ErrorMessage { get; set; }

        public string Territory { get; set; }

        public string CurrencyFormat { get; set; }

        public bool NpsDisabled { get; set; }

        public bool NmuVoucherRenewalEnabled { get; set; }

        public bool ParentalAdvisory { get; set; }

        public bool NotificationsEnabled { get; set; }

        public bool ShareCuratedMixEnabled { get; set; }

        public bool ShareArtistMixEnabled { get; set; }

        public bool SharePlayMeEnabled { get; set; }

        public bool StoreButtonEnabled { get; set; }

        public bool IsTrackThumbsEnabled { get; set; }

        public bool IsPreviewDisabled { get; set; }

        public bool IsAnonymousUsageEnabled { get; set; }

        /// <summary>
        /// After FromJToken this is an empty array rather than null when the document has no
        /// "exclusivity" list; Overrides below behaves the same way.
        /// </summary>
        public string[] Exclusivity { get; set; }

        public TrackDownloadMechanism TrackDownloadMechanism { get; set; }

        public string[] Overrides { get; set; }

        public static MusicClientConfiguration FromJToken(JToken content)
        {
            MusicClientConfiguration clientConfiguration = new MusicClientConfiguration();

            // Root is the top of the token tree containing content, so these three values come
            // from the document's top level even when content is a nested object. They are read
            // whether or not content reports an error.
            var root = content.Root;
            if (root != null)
            {
                string territory = root.Value<string>("territory");
                // An empty or missing territory leaves Territory null.
                if (!string.IsNullOrEmpty(territory))
                {
                    clientConfiguration.Territory = territory;
                }

                var exclusivity = root.Value<JArray>("exclusivity");
                clientConfiguration.Exclusivity = exclusivity != null ? exclusivity.Select(c => c.Value<string>()).ToArray() : new string[0];

                var overrides = root.Value<JArray>("overrides");
                clientConfiguration.Overrides = overrides != null ? overrides.Select(o => o.Value<string>()).ToArray() : new string[0];
            }

            // Unlike the root values, everything below depends on this token having no "error"
            // string.
            clientConfiguration.ErrorMessage = content.Value<string>("error");
            clientConfiguration.HasError = !string.IsNullOrEmpty(clientConfiguration.ErrorMessage);

            if (clientConfiguration.HasError == false)
            {
                clientConfiguration.CurrencyFormat = content.Value<string>("currencyFormat");
                // Missing keys read as false through Value<bool>.
                clientConfiguration.ParentalAdvisory = content.Value<bool>("parentalAdvisory");
                clientConfiguration.NpsDisabled = content.Value<bool>("npsDisabled");
                clientConfiguration.NmuVoucherRenewalEnabled = content.Value<bool>("nmuvoucherrenewals");
                clientConfiguration.NotificationsEnabled = content.Value<bool>("notificationsEnabled");
                clientConfiguration.IsTrackThumbsEnabled = content.Value<bool>("trackThumbsEnabled");
                clientConfiguration.ShareCuratedMixEnabled = content.Value<bool>("shareCuratedMixEnabled");
                clientConfiguration.ShareArtistMixEnabled = content.Value<bool>("shareArtistMixEnabled");
                clientConfiguration.SharePlayMeEnabled = content.Value<bool>("sharePlayMeEnabled");
                clientConfiguration.StoreButtonEnabled = content.Value<bool>("storeButtonEnabled");
                clientConfiguration.IsPreviewDisabled = content.Value<bool>("previewDisabled");
                clientConfiguration.IsAnonymousUsageEnabled = content.Value<bool>("anonymousUsageEnabled");
                // Only the exact string "api" maps to Api; every other value, including a missing
                // key, gives None.
                switch (content.Value<string>("trackDownloadMechanism"))
                {
                    case "api":
                        clientConfiguration.TrackDownloadMechanism = Types.Config.TrackDownloadMechanism.Api;
                        break;
                    default:
                        clientConfiguration.TrackDownloadMechanism = Types.Config.TrackDownloadMechanism.None;
                        break;
                }
            }

            return clientConfiguration;
        }

        internal bool HasChangedRelativeTo(MusicClientConfiguration configuration)
        {
            if (configuration == null)
            {
                // Unlike the other change checks in these types, a null argument is rejected here
                // rather than reported as a change.
                throw new ArgumentNullException("configuration");
            }

            // Exclusivity and Overrides are only checked here for null on one side; their contents
            // are compared below once both are known to be non-null.
            bool hasSettingChanged =
                this.HasError != configuration.HasError
                || this.ErrorMessage != configuration.ErrorMessage
                || this.Territory != configuration.Territory
                || this.CurrencyFormat != configuration.CurrencyFormat
                || this.NpsDisabled != configuration.NpsDisabled
                || this.NmuVoucherRenewalEnabled != configuration.NmuVoucherRenewalEnabled
                || this.NotificationsEnabled != configuration.NotificationsEnabled
                || this.IsTrackThumbsEnabled != configuration.IsTrackThumbsEnabled
                || this.ParentalAdvisory != configuration.ParentalAdvisory
                || this.ShareCuratedMixEnabled != configuration.ShareCuratedMixEnabled
                || this.ShareArtistMixEnabled != configuration.ShareArtistMixEnabled
                || this.SharePlayMeEnabled != configuration.SharePlayMeEnabled
                || this.StoreButtonEnabled != configuration.StoreButtonEnabled
                || this.IsPreviewDisabled != configuration.IsPreviewDisabled
                || this.IsAnonymousUsageEnabled != configuration.IsAnonymousUsageEnabled
                || (this.Exclusivity == null && configuration.Exclusivity != null || this.Exclusivity != null && configuration.Exclusivity == null)
                || (this.Overrides == null && configuration.Overrides != null || this.Overrides != null && configuration.Overrides == null)
                || this.TrackDownloadMechanism != configuration.TrackDownloadMechanism;

            if (hasSettingChanged)
            {
                return true;
            }

            if (this.Exclusivity != null && configuration.Exclusivity != null)
            {
                // Equal length plus a distinct-intersection count equal to that length means the
                // same values in any order. For example, ["gb","us"] against ["us","gb"] gives 2
                // and matches, while ["gb","gb"] against ["gb","us"] gives 1 against 2 and reports
                // a change.
                if (this.Exclusivity.Count() != configuration.Exclusivity.Count()
                    || this.Exclusivity.Intersect(configuration.Exclusivity).Count() != this.Exclusivity.Count())
                {
                    return true;
                }        
            }

            if (this.Overrides != null && configuration.Overrides != null)
            {
                // Same set comparison as for Exclusivity.
                if (this.Overrides.Count() != configuration.Overrides.Count() ||
                    this.Overrides.Intersect(configuration.Overrides).Count() != this.Overrides.Count())
                {
                    return true;
                }
            }

            // Reached when every scalar field is equal and each pair of arrays is either both null
            // or matches as a set.
            return false;
        }
    }
}

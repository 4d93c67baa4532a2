/*
 * Holds the set of service features enabled for an account or offering, parsed from a JSON
 * configuration token, and tells whether two such sets differ. FromJToken records any "error"
 * first and fills the feature fields only when there is none. It turns nested objects into
 * SkipSettings, AdvertisingSettings, OnDemandSettings and TrackSaveSettings, and turns string
 * codes into enums. HasChangedRelativeTo compares most fields by simple inequality and compares
 * the enabled-client lists as sets through EnabledClientsContainsSameClientsAs. PremiumOffering
 * relies on this comparison for its own change check.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Nokia.Music.Internal.Parsing;
using Nokia.Music.Private.Types.Account;
using System.Linq;

namespace Nokia.Music.Private.Types.Config
{
    public class FeatureConfiguration
    {
        /// <summary>
        /// Non-null defaults for the client list and skip settings let HasChangedRelativeTo
        /// dereference them even on an object that never went through FromJToken; OnDemandSettings
        /// and TrackSaveSettings get no default and start null.
        /// </summary>
        public FeatureConfiguration()
        {
            this.EnabledClients = new List<DeviceType>();
            this.SkipSettings = new SkipSettings();
            this.Advertising = new AdvertisingSettings();
        }

        public string ErrorMessage { get; set; }

        public bool HasError { get; set; }

        public bool IsTwoGDownloadsEnabled { get; set; }

        public bool IsCreateRadioEnabled { get; set; }

        /// <summary>
        /// Holds each recognised client type as often as the service lists it; unrecognised names
        /// are dropped.
        /// </summary>
        public List<DeviceType> EnabledClients { get; set; }

        public bool IsGigFinderEnabled { get; set; }

        public bool IsHighQualityAudioEnabled { get; set; }

        public bool IsLyricsEnabled { get; set; }

        public bool IsGarvaToEnabled { get; set; }

        public bool IsGarvaToTiedToNmu { get; set; }

        /// <summary>
        /// Number of offline stations allowed. int.MaxValue marks unlimited, and the value stays 0
        /// when the service sends no "offlinestations" object.
        /// </summary>
        public int OfflineStationLimit { get; set; }

        public bool IsShareMixesEnabled { get; set; }

        public SkipSettings SkipSettings { get; set; }

        public bool IsALaCarteStoreEnabled { get; set; }

        /// <summary>
        /// Stays None unless the service sends "drm" or "drmfree".
        /// </summary>
        public UnlimitedDownloadsStatus UnlimitedDownloadsStatus { get; set; }

        public AdvertisingSettings Advertising { get; set; }

        public bool IsUnlimitedStreamingEnabled { get; set; }

        /// <summary>
        /// Whether explicit-content (parental advisory) marks are shown, vouchers can be
        /// redeemed, tracks can be thumbed up or down, and an artist mix may be seed-only.
        /// </summary>
        public bool ParentalAdvisory { get; set; }

        public bool AreVouchersEnabled { get; set; }

        public bool IsTrackThumbsEnabled { get; set; }

        public bool IsSeedOnlyArtistMixAllowed { get; set; }

        /// <summary>
        /// How single tracks are obtained for saving ("api" or "store"); None when not offered.
        /// </summary>
        public TrackDownloadMechanism TrackDownloadMechanism { get; set; }

        /// <summary>
        /// The limits of on-demand play and of saving tracks to the device.
        /// </summary>
        public OnDemandSettings OnDemandSettings { get; set; }

        public TrackSaveSettings TrackSaveSettings { get; set; }

        /// <summary>
        /// The high-quality audio default for Wi-Fi and for cellular; null when the service
        /// leaves it to the app.
        /// </summary>
        public bool? IsHighQualityAudioDefaultOverWifi { get; set; }

        public bool? IsHighQualityAudioDefaultOverCellular { get; set; }

        /// <summary>
        /// Create a feature set from a JToken configuration item
        /// </summary>
        internal static FeatureConfiguration FromJToken(JToken content)
        {
            // Only the error text is read up front; when it is present, the remaining properties
            // keep the constructor's defaults.
            FeatureConfiguration featureSet = new FeatureConfiguration
            {
                ErrorMessage = content.Value<string>("error"),
            };

            featureSet.HasError = !string.IsNullOrEmpty(featureSet.ErrorMessage);

            if (featureSet.HasError == false)
            {
                // Value<bool> gives false for a missing key, so absent flags read as disabled.
                featureSet.IsCreateRadioEnabled = content.Value<bool>("createradioenabled");
                // Replaces the constructor's list so parsing starts from an empty client list.
                featureSet.EnabledClients = new List<DeviceType>();
                featureSet.IsGigFinderEnabled = content.Value<bool>("gigfinderenabled");
                featureSet.IsHighQualityAudioEnabled = content.Value<bool>("hqaudioenabled");
                featureSet.IsLyricsEnabled = content.Value<bool>("lyricsenabled");
                featureSet.IsGarvaToEnabled = content.Value<bool>("garvatoenabled");
                featureSet.IsShareMixesEnabled = content.Value<bool>("sharemixes");
                // SkipSettings.FromJToken accepts a missing token and returns zeroed settings.
                featureSet.SkipSettings = Types.Config.SkipSettings.FromJToken(content.SelectToken("skipsallowed"));
                featureSet.IsALaCarteStoreEnabled = content.Value<bool>("alcstoreenabled");
                featureSet.IsTwoGDownloadsEnabled = content.Value<bool>("downloadsover2genabled");
                featureSet.IsUnlimitedStreamingEnabled = content.Value<bool>("unlimitedstreaming");
                featureSet.IsGarvaToTiedToNmu = content.Value<bool>("tiegarvatotonmu");
                featureSet.Advertising = AdvertisingSettings.FromJToken(content.SelectToken("advertising"));
                // Reading as bool? and falling back to false keeps these four flags false when the
                // key is missing or holds JSON null.
                featureSet.ParentalAdvisory = content.Value<bool?>("parentaladvisory") ?? false;
                featureSet.AreVouchersEnabled = content.Value<bool?>("vouchersenabled") ?? false;
                featureSet.IsTrackThumbsEnabled = content.Value<bool?>("trackthumbsenabled") ?? false;
                featureSet.IsSeedOnlyArtistMixAllowed = content.Value<bool?>("seedonlyartistmix") ?? false;
                // Any code that ParseEnumOrDefault does not map gives TrackDownloadMechanism.None.
                featureSet.TrackDownloadMechanism = ParseHelper.ParseEnumOrDefault(content.Value<string>("trackdownloadmechanism"), TrackDownloadMechanism.None);
                featureSet.OnDemandSettings = OnDemandSettings.FromJToken(content.SelectToken("ondemand"));
                featureSet.TrackSaveSettings = TrackSaveSettings.FromJToken(content.SelectToken("tracksave"));
                // These two stay null when the service sends no value, unlike the flags above.
                featureSet.IsHighQualityAudioDefaultOverWifi = content.Value<bool?>("hqaudiodefaultwifi");
                featureSet.IsHighQualityAudioDefaultOverCellular = content.Value<bool?>("hqaudiodefaultcellular");

                var offeringLimit = content.SelectToken("offlinestations");
                if (offeringLimit != null)
                {
                    // For example, {"unlimited": true} gives int.MaxValue, while {"unlimited":
                    // false, "limit": 5} gives 5.
                    featureSet.OfflineStationLimit =
                        offeringLimit.Value<bool>("unlimited") ?
                            int.MaxValue :
                            offeringLimit.Value<int>("limit");
                }
                
                var supportedDevices = content.SelectToken("enabledclients");
                if (supportedDevices != null)
                {
                    foreach (var enabledClient in supportedDevices)
                    {
                        // Only "wp", "web", "xbox" and "tablet" are recognised. Any other entry is
                        // skipped without error, and a repeated entry is added again.
                        switch (enabledClient.Value<string>())
                        {
                            case "wp":
                                featureSet.EnabledClients.Add(DeviceType.Wp);
                                break;
                            case "web":
                                featureSet.EnabledClients.Add(DeviceType.Web);
                                break;
                            case "xbox":
                                featureSet.EnabledClients.Add(DeviceType.Xbox);
                                break;
                            case "tablet":
                                featureSet.EnabledClients.Add(DeviceType.Tablet);
                                break;
                        }
                    }
                }

                // A missing key yields null and lands in the default branch.
                switch (content.Value<string>("unlimiteddownloads")) 
                {
                    case "drm":
                        featureSet.UnlimitedDownloadsStatus = UnlimitedDownloadsStatus.Drm;
                        break;
                    case "drmfree":
                        featureSet.UnlimitedDownloadsStatus = UnlimitedDownloadsStatus.DrmFree;
                        break;
                    default:
                        featureSet.UnlimitedDownloadsStatus = UnlimitedDownloadsStatus.None;
                        break;
                }
            }

            return featureSet;
        }

        /// <summary>
        /// Checks whether the current object has changed.
        /// </summary>
        internal bool HasChangedRelativeTo(FeatureConfiguration features)
        {
            // Comparing against nothing always counts as a change.
            if (features == null)
            {
                return true;
            }

            //Because Lists don't have a value comparer, we need to use our slightly more custom matching function.
            bool hasSettingChanged = 
                this.IsCreateRadioEnabled != features.IsCreateRadioEnabled
                || this.EnabledClients.Count != features.EnabledClients.Count
                || EnabledClientsContainsSameClientsAs(features.EnabledClients) != this.EnabledClients.Count
                || this.IsGigFinderEnabled != features.IsGigFinderEnabled
                || this.IsHighQualityAudioEnabled != features.IsHighQualityAudioEnabled
                || this.IsLyricsEnabled != features.IsLyricsEnabled
                || this.IsGarvaToEnabled != features.IsGarvaToEnabled
                || this.IsShareMixesEnabled != features.IsShareMixesEnabled
                || this.OfflineStationLimit != features.OfflineStationLimit
                || this.SkipSettings.HasChangedRelativeTo(features.SkipSettings)
                || this.IsALaCarteStoreEnabled != features.IsALaCarteStoreEnabled
                || this.IsTwoGDownloadsEnabled != features.IsTwoGDownloadsEnabled
                || this.UnlimitedDownloadsStatus != features.UnlimitedDownloadsStatus
                || this.IsGarvaToTiedToNmu != features.IsGarvaToTiedToNmu
                || this.IsUnlimitedStreamingEnabled != features.IsUnlimitedStreamingEnabled
                || this.ParentalAdvisory != features.ParentalAdvisory
                || this.AreVouchersEnabled != features.AreVouchersEnabled
                || this.IsTrackThumbsEnabled != features.IsTrackThumbsEnabled
                || this.IsSeedOnlyArtistMixAllowed != features.IsSeedOnlyArtistMixAllowed
                || this.TrackDownloadMechanism != features.TrackDownloadMechanism
                || this.IsHighQualityAudioDefaultOverWifi != features.IsHighQualityAudioDefaultOverWifi
                || this.IsHighQualityAudioDefaultOverCellular != features.IsHighQualityAudioDefaultOverCellular;

            // Advertising, OnDemandSettings, TrackSaveSettings, ErrorMessage and HasError take no
            // part in this result, so a difference only in them reports no change.
            return hasSettingChanged;
        }

        /// <summary>
        /// Counts the distinct device types present in both lists. HasChangedRelativeTo treats the
        /// lists as equal only when both have the same length and this count equals that length.
        /// For example, [Wp, Web] against [Web, Wp] gives 2 and matches, while [Wp, Wp] against
        /// [Wp, Web] gives 1 against a length of 2 and reports a change.
        /// </summary>
        private int EnabledClientsContainsSameClientsAs(IEnumerable<DeviceType> featuresEnabledClients)
        {
            IEnumerable<DeviceType> clients = this.EnabledClients;
            // Intersect yields each shared value once, so duplicates in either list are not
            // counted twice and order does not matter.
            return clients.Intersect(featuresEnabledClients).Count();
        }
    }
}

using System;
using GarvaTo.Features.Utilities.Logging;
using Nokia.Music.Private.Types.Config;
using Nokia.Music.Private.Types.FTU;

namespace GarvaTo.Features.Environment
{
    /// <summary>
    /// Holds the latest store configuration and the chosen sign-in experience. It exposes feature
    /// flags and settings from the configuration's FeatureConfiguration. Each property reads
    /// through NullCheck, which returns a fixed default until both the configuration and its
    /// FeatureConfiguration exist. SetConfiguration and UpdateFeatureConfiguration replace the data
    /// and raise ConfigurationUpdated. The bool argument of that event says whether the change
    /// happened after a configuration had already been loaded in this session.
    /// </summary>
    public class CurrentStoreConfiguration : IChangeStoreConfiguration,  ICurrentStoreConfiguration
    {
        private StoreConfiguration _storeConfig;

        private SigninExperienceEnum _signInExperience;

        public event EventHandler<bool> ConfigurationUpdated
        {
            add
            {
                // Subscriptions are checked by EventAssert before they are added to the private
                // backing event.
                EventAssert.AssertForMultipleSubscriptions(value, _configurationUpdated);
                _configurationUpdated += value;
            }

            remove
            {
                _configurationUpdated -= value;
            }
        }

        private event EventHandler<bool> _configurationUpdated;

        public bool StoreExists
        {
            get { return _storeConfig != null; }
        }

        public SigninExperienceEnum SignInExperience
        {
            get { return _signInExperience; }
        }

        public bool IsGarvaToEnabled
        {
            get { return NullCheck(() => _storeConfig.FeatureConfiguration.IsGarvaToEnabled, false); }
        }

        public bool IsHighQualityAudioEnabled
        {
            get { return NullCheck(() => _storeConfig.FeatureConfiguration.IsHighQualityAudioEnabled, false); }
        }

        public bool IsTrackThumbsEnabled
        {
            get { return NullCheck(() => _storeConfig.FeatureConfiguration.IsTrackThumbsEnabled, false); }
        }

        public bool IsShareMixesEnabled
        {
            get { return NullCheck(() => _storeConfig.FeatureConfiguration.IsShareMixesEnabled, false); }
        }

        public bool IsVouchersEnabled
        {
            get { return NullCheck(() => _storeConfig.FeatureConfiguration.AreVouchersEnabled, false); }
        }

        public TrackDownloadMechanism TrackDownloadMechanism
        {
            get { return NullCheck(() => _storeConfig.FeatureConfiguration.TrackDownloadMechanism, TrackDownloadMechanism.None); }
        }

        public int OfflineStationLimit
        {
            // Until a configuration is loaded, the limit defaults to 4 stations.
            get { return NullCheck(() => _storeConfig.FeatureConfiguration.OfflineStationLimit, 4); }
        }

        public bool ParentalAdvisory
        {
            get { return NullCheck(() => _storeConfig.FeatureConfiguration.ParentalAdvisory, false); }
        }

        public string Territory
        {
            // Goes through NullCheck, so this is null while FeatureConfiguration is missing, even
            // when the store configuration itself has a territory. Exclusivity behaves the same
            // way.
            get { return NullCheck(() => _storeConfig.Territory, null); }
        }

        public SkipSettings SkipSettings 
        {
            get { return NullCheck(() => _storeConfig.FeatureConfiguration.SkipSettings, null); }
        }

        public OnDemandSettings OnDemandSettings
        {
            // Two separate defaults apply. NullCheck covers a missing configuration, and "??"
            // covers a FeatureConfiguration whose OnDemandSettings is null. Callers therefore
            // never get null.
            get { return NullCheck(() => _storeConfig.FeatureConfiguration.OnDemandSettings, new OnDemandSettings()) ?? new OnDemandSettings(); }
        }

        public TrackSaveSettings TrackSaveSettings
        {
            // Like OnDemandSettings: a missing configuration gives settings that allow no saves.
            get { return NullCheck(() => _storeConfig.FeatureConfiguration.TrackSaveSettings, new TrackSaveSettings()) ?? new TrackSaveSettings(); }
        }

        public AdvertisingSettings AdConfig
        {
            get
            {
                return NullCheck(() => _storeConfig.FeatureConfiguration.Advertising, null);
            }
        }

        public string[] Exclusivity
        {
            get
            {
                return NullCheck(() => _storeConfig.Exclusivity, null);
            }
        }

        public bool? HighQualityAudioOverWifiOn
        {
            // Nullable, but only null if the feature configuration itself holds null. Before any
            // configuration is loaded, Wi-Fi defaults to on and cellular (below) defaults to off.
            get { return NullCheck(() => _storeConfig.FeatureConfiguration.IsHighQualityAudioDefaultOverWifi, true); }
        }

        public bool? HighQualityAudioOverCellularOn
        {
            get { return NullCheck(() => _storeConfig.FeatureConfiguration.IsHighQualityAudioDefaultOverCellular, false); }
        }

        public bool IsSeedOnlyArtistMixAllowed
        {
            get { return NullCheck(() => _storeConfig.FeatureConfiguration.IsSeedOnlyArtistMixAllowed, false); }
        }

        public void SetSignInExperience(SigninExperienceEnum signinExperience)
        {
            _signInExperience = signinExperience;
        }

        public void SetConfiguration(StoreConfiguration config)
        {
            // the ordering of data is important. Check if this is the first configuration set loaded, then check if something has changed
            // *before* updating the field.
            bool isFirstConfigLoaded = _storeConfig == null;
            // The "||" short-circuit means HasChangedRelativeTo is never called on a null field.
            // Example: first call gives isFirst=true and the event fires with false. A later
            // differing config fires with true. An unchanged config raises no event.
            bool hasConfigChanged = isFirstConfigLoaded || _storeConfig.HasChangedRelativeTo(config);
            _storeConfig = config;
            if (hasConfigChanged)
            {
                FireConfigUpdated(!isFirstConfigLoaded && hasConfigChanged);
            }
        }

        public void UpdateFeatureConfiguration(FeatureConfiguration featureConfiguration)
        {
            // Precondition: SetConfiguration must have run first, because _storeConfig is
            // dereferenced directly. This path always fires the event with true, even if nothing
            // differs.
            _storeConfig.FeatureConfiguration = featureConfiguration;
            FireConfigUpdated(true);
        }

        private bool HasMinimumConfigSetLoaded()
        {
            // True only when the territory, the feature configuration and its skip settings are
            // all present.
            bool isMinimumConfigSetLoaded = _storeConfig != null
                && _storeConfig.Territory != null
                && _storeConfig.FeatureConfiguration != null
                && _storeConfig.FeatureConfiguration.SkipSettings != null;

            return isMinimumConfigSetLoaded;
        }

        private void FireConfigUpdated(bool configHasChangedDuringAppSession)
        {
            // The handler is copied to a local so that an unsubscribe between the null check and
            // the call cannot leave it null.
            EventHandler<bool> handler = _configurationUpdated;
            if (handler != null)
            {
                handler(this, configHasChangedDuringAppSession);
            }
        }

        private T NullCheck<T>(Func<T> func, T defaultValue)
        {
            // The lambda runs only when both objects exist. A null member inside
            // FeatureConfiguration is still returned as is.
            if (_storeConfig != null && _storeConfig.FeatureConfiguration != null)
            {
                return func();    
            }

            return defaultValue;
        }
    }
}

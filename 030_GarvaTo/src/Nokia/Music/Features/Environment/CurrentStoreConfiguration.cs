/*
 * Holds the store configuration in memory and saves each configuration that is set to a serialised
 * file, which LoadFromCache reads back. Most feature getters read through NullCheck, which returns
 * the getter's default unless the configuration and both its MusicClientConfiguration and
 * FeatureConfiguration sections are present. So a missing section hides every field, even fields
 * from the other section. The sign-in experience is kept separately, only in memory. Until
 * SetConfiguration or a successful LoadFromCache runs, the NullCheck getters return their
 * defaults.
 */
using System;
using System.Threading.Tasks;
using Nokia.Music.Features;
using Nokia.Music.Private;
using Nokia.Music.Private.Serialisation;
using Nokia.Music.Private.Types.Config;
using Nokia.Music.Private.Types.FTU;

namespace Nokia.Music.Features.Environment
{
    public class CurrentStoreConfiguration : IChangeStoreConfiguration
    {
        private readonly ISerialiser _serialiser;
        /// <summary>
        /// Null until SetConfiguration or a successful LoadFromCache; StoreExists reports whether
        /// it is set.
        /// </summary>
        private StoreConfiguration _storeConfig;
        /// <summary>
        /// Kept only in memory and never written to clientconfig.dat, so each new instance starts
        /// with the enum's default value.
        /// </summary>
        private SigninExperienceEnum _signInExperience;

        public CurrentStoreConfiguration(ISerialiser serialiser)
        {
            _serialiser = serialiser;
        }

        public bool StoreExists
        {
            get
            {
                return _storeConfig != null;
            }
        }

        public bool IsGarvaToEnabled
        {
            get
            {
                return NullCheck(() => _storeConfig.FeatureConfiguration.IsGarvaToEnabled, false);
            }
        }

        public bool IsHighQualityAudioEnabled
        {
            get
            {
                return false;
            }
        }

        public bool IsTrackThumbsEnabled
        {
            get
            {
                return NullCheck(() => _storeConfig.MusicClientConfiguration.IsTrackThumbsEnabled, false);
            }
        }

        public bool IsShareMixesEnabled
        {
            get
            {
                return NullCheck(() => _storeConfig.FeatureConfiguration.IsShareMixesEnabled, false);
            }
        }

        public TrackDownloadMechanism TrackDownloadMechanism
        {
            get
            {
                // When no configuration is present, the fallback is the enum's zero value.
                return NullCheck(() => _storeConfig.MusicClientConfiguration.TrackDownloadMechanism, default(TrackDownloadMechanism));
            }
        }

        public int OfflineStationLimit
        {
            get
            {
                // Falls back to 4 whenever the configuration or either section is absent; a fully
                // present configuration returns its own value.
                return NullCheck(() => _storeConfig.FeatureConfiguration.OfflineStationLimit, 4);
            }
        }

        public bool ParentalAdvisory
        {
            get
            {
                return NullCheck(() => _storeConfig.MusicClientConfiguration.ParentalAdvisory, false);
            }
        }

        /// <summary>
        /// Gets the whole configuration; null until one is set or loaded from the cache.
        /// </summary>
        public StoreConfiguration StoreConfiguration
        {
            get { return _storeConfig; }
        }

        public string Territory
        {
            get
            {
                // Null when nothing is loaded, so callers must handle a missing territory.
                return NullCheck(() => _storeConfig.MusicClientConfiguration.Territory, null);
            }
        }

        public SkipSettings SkipSettings
        {
            get
            {
                return NullCheck(() => _storeConfig.FeatureConfiguration.SkipSettings, null);
            }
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
                return NullCheck(() => _storeConfig.MusicClientConfiguration.Exclusivity, null);
            }
        }

        public SigninExperienceEnum SignInExperience
        {
            get
            {
                return _signInExperience;
            }
        }

        /// <summary>
        /// Independent of the store configuration; neither SetConfiguration nor LoadFromCache
        /// changes it.
        /// </summary>
        public void SetSignInExperience(SigninExperienceEnum signinExperience)
        {
            _signInExperience = signinExperience;
        }

        public async Task SetConfiguration(StoreConfiguration config)
        {
            // The field is assigned before the save, so getters see the new configuration while
            // the write is pending and even if the write fails.
            _storeConfig = config;
            // Uses the same file name that LoadFromCache checks and reads.
            await _serialiser.SaveAsync("clientconfig.dat", _storeConfig);
        }

        public async Task<bool> LoadFromCache()
        {
            // When no cached file exists, the current configuration is left as it was and the
            // method returns false.
            if (await _serialiser.ExistsAsync("clientconfig.dat", false))
            {
                _storeConfig = await _serialiser.LoadAsync<StoreConfiguration>("clientconfig.dat");
                // A file that loads as null overwrites any earlier configuration with null, and
                // the method returns false.
                return _storeConfig != null;
            }

            return false;
        }

        /// <summary>
        /// Runs the getter only when the configuration and both sections are non-null. For example,
        /// with FeatureConfiguration null, Territory returns null and OfflineStationLimit returns
        /// 4, even though MusicClientConfiguration holds a territory. Nulls deeper down, such as a
        /// null Advertising, pass straight through the getter.
        /// </summary>
        private T NullCheck<T>(Func<T> func, T defaultValue)
        {
            if (_storeConfig != null && _storeConfig.MusicClientConfiguration != null && _storeConfig.FeatureConfiguration != null)
            {
                return func.Invoke();
            }
            return defaultValue;
        }
    }
}

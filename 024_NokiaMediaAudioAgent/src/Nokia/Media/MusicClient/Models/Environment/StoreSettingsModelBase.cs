using Nokia.Media.AudioAgent.Core.Models.Logging;
using Nokia.Media.MusicClient.Models.Environment.Xml;
using Nokia.Music.Private.Types;
using Nokia.Music.Private.Types.Account;
using Nokia.Music.Private.Types.Config;
using Nokia.Utilities;
using Nokia.Utilities.Culture;
using Nokia.Utilities.Serialisation;
using System;
using System.Collections.Generic;

namespace Nokia.Media.MusicClient.Models.Environment
{
    /// <summary>
    /// Model setting up base store settings
    /// </summary>
    public abstract class StoreSettingsModelBase
    {
        /// <summary>
        /// The name of the file that the cached music configuration is saved to.
        /// </summary>
        public const string CachedFilename = "MusicConfiguration.dat";

        /// <summary>
        /// Used to hold store settings that are different depending on locations
        /// </summary> 
        private StoreConfiguration storeConfiguration;

        /// <summary>
        /// Called when the application culture has changed
        /// </summary>
        /// <param name="sender">Message sender</param>
        /// <param name="e">Event args</param>
        protected abstract void ApplicationCultureChanged(object sender, EventArgs e);

        /// <summary>
        /// Initializes a new instance of the <see cref="StoreSettingsModelBase" /> class.
        /// </summary>
        /// <param name="applicationCulture">Application culture</param>
        /// <param name="clientLogger">Music Client logger</param>
        /// <param name="serialiser">Instance of the serialiser</param>
        protected StoreSettingsModelBase(
            IChangeApplicationCulture applicationCulture,
            IMusicClientLogger clientLogger,            
            ISerialiser serialiser)
        {
            ApplicationCulture = applicationCulture;
            ClientLogger = clientLogger;
            Serialiser = serialiser;

            // Subscribes before the fields below are set, so derived handlers must cope with the
            // default configuration.
            ApplicationCulture.CultureChanged += ApplicationCultureChanged;

            // Placeholder until a real configuration is assigned: the territory is the literal
            // text "null", not a null reference, so LoadedTerritory never returns null here.
            this.storeConfiguration = new StoreConfiguration()
            {
                MusicClientConfiguration = new MusicClientConfiguration() { Territory = "null" },
                FeatureConfiguration = BuildDefaultFeatureConfiguration(),
                ClientOfferings = new PremiumOfferings()
            };
        }

        /// <summary>
        /// Occurs when the store changes
        /// </summary>
        public event EventHandler StoreChanged;

        /// <summary>
        /// Gets client offers
        /// </summary>
        public PremiumOfferings ClientOfferings
        {
            // We can get away with not having a setter because this property will only ever get updated through
            // IMusicClientConfigurationSerialiser. Client should not attempt to save this object.
            get { return this.storeConfiguration.ClientOfferings; }
        }
        
        /// <summary>
        /// Gets the music client configuration
        /// </summary>
        public MusicClientConfiguration Configuration
        {
            // We can get away with not having a setter because this property will only ever get updated through
            // IMusicClientConfigurationSerialiser. Client should not attempt to save this object.
            get { return this.storeConfiguration.MusicClientConfiguration; }
        }

        /// <summary>
        /// Gets the origin of the music client configuration data
        /// </summary>
        public MusicClientConfigurationDataOrigin DataDataOrigin
        {
            // Set to Cached only after a successful cache load; other origins are left to derived
            // classes.
            get; protected set;
        }

        /// <summary>
        /// Gets the feature configuration
        /// </summary>
        public FeatureConfiguration FeatureConfiguration
        {
            get
            {
                return this.storeConfiguration.FeatureConfiguration;
            }
        }

        /// <summary>
        /// Gets the country being used to determine datapoints.
        /// </summary>
        /// <remarks>
        /// Expressed as an ISO 2 chacter country code
        /// </remarks>
        public string LoadedTerritory
        {
            // Assumes MusicClientConfiguration is never null; the constructor default and
            // AssignConfiguration's remark both rely on it.
            get { return this.storeConfiguration.MusicClientConfiguration.Territory; }
        }

        /// <summary>
        /// Gets the application culture manager
        /// </summary>
        protected IChangeApplicationCulture ApplicationCulture
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the logger
        /// </summary>
        protected IMusicClientLogger ClientLogger
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the serialiser
        /// </summary>
        protected ISerialiser Serialiser
        {
            get;
            private set;
        }

        /// <summary>
        /// Assigns configuration to itself if it has changed.
        /// </summary>
        /// <remarks>
        /// This code may assume that the MusicClientConfiguration newMusicClientConfiguation will never be null.
        /// </remarks>
        /// <param name="newStoreConfiguration">The new configuration to be used.</param>
        /// <param name="isFromSerialisedSourceAlready">True if the configuration is already cached; otherwise false</param>
        protected void AssignConfiguration(StoreConfiguration newStoreConfiguration, bool isFromSerialisedSourceAlready)
        {
            // Assignment, notification and saving happen only when the new configuration differs,
            // so re-applying an identical one does nothing.
            if (newStoreConfiguration.HasChangedRelativeTo(this.storeConfiguration))
            {
                this.storeConfiguration = newStoreConfiguration;

                // Notify observers that something has changed
                if (this.StoreChanged != null)
                {
                    // Raised before the save, so handlers see the new configuration even if
                    // writing the cache fails.
                    this.StoreChanged(this, EventArgs.Empty);
                }

                // If we're not already serialised, then serialise the new object setting.
                // Avoids infinite recursion
                if (!isFromSerialisedSourceAlready)
                {
                    // Skipped for configurations just read from the cache, so a load does not
                    // rewrite the same file.
                    SaveCacheToIsolatedStorage(newStoreConfiguration);
                }
            }
        }

        /// <summary>
        /// Builds a default feature config setting. This can be shared between derived classes for consistency.
        /// </summary>
        /// <returns>A default feature configuration object</returns>
        protected FeatureConfiguration BuildDefaultFeatureConfiguration()
        {
            // Every feature is off, offline stations and skips are zero, and skip periods last
            // TimeSpan.MaxValue, so nothing becomes usable until a real configuration arrives.
            FeatureConfiguration fc = new FeatureConfiguration()
            {
                IsCreateRadioEnabled = false,
                EnabledClients = new List<DeviceType>() { DeviceType.Web },
                IsGigFinderEnabled = false,
                IsHighQualityAudioEnabled = false,
                IsLyricsEnabled = false,
                IsGarvaToEnabled = false,
                OfflineStationLimit = 0,
                IsShareMixesEnabled = false,
                SkipSettings = new SkipSettings
                {
                    MaxAllowed = 0,
                    SkipPeriod = TimeSpan.MaxValue
                },

                IsALaCarteStoreEnabled = false,
                IsTwoGDownloadsEnabled = false,
                UnlimitedDownloadsStatus = UnlimitedDownloadsStatus.None,
                IsUnlimitedStreamingEnabled = false
            };
            return fc;
        }

        /// <summary>
        /// Loads the cache of the music client configuration
        /// </summary>
        /// <returns>A value indicating whether a cache could be loaded</returns>
        protected bool LoadCacheFromIsolatedStorage()
        {
            try
            {
                // A null result returns false without touching the file; only an exception deletes
                // it.
                StoreConfiguration storeConfiguration = Serialiser.Deserialize<StoreConfiguration>(CachedFilename);
                if (storeConfiguration != null)
                {
                    // Passing true keeps the loaded data from being written straight back to the
                    // file.
                    AssignConfiguration(storeConfiguration, true);

                    // Set even when AssignConfiguration found no change and kept the current
                    // configuration.
                    DataDataOrigin = MusicClientConfigurationDataOrigin.Cached;
                    return true;
                }
            }
            catch (Exception ex)
            {
                // We'll get a common exception, so suppress it
                ClientLogger.LogAsync(ex, ClientLogCategory.KnownException);
                Serialiser.TryDestroy(CachedFilename);                               // guarantee cleanliness.
            }

            return false;
        }

        /// <summary>
        /// Save the music client configuration to isolated storage
        /// </summary>
        /// <param name="configuration">The music client configuration object to be serialized.</param>
        private void SaveCacheToIsolatedStorage(StoreConfiguration configuration)
        {
            try
            {
                Serialiser.Serialise(CachedFilename, configuration);
            }
            catch (Exception ex)
            {
                ClientLogger.LogAsync(ex, ClientLogCategory.KnownException);
                // A failed write deletes the file so a partly written cache cannot be loaded
                // later; the in-memory configuration is kept.
                Serialiser.TryDestroy(CachedFilename);
            }
        }
    }
}

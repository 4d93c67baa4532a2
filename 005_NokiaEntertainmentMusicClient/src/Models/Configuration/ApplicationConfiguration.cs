/*
 * Fetches the home view from the music service, tagged with the device manufacturer and model, and
 * publishes its premium offerings, client configuration and featured radio stations. It also
 * applies the view's default features as the user's standard entitlements. After a successful
 * fetch, the feature set and client configuration are serialized, encrypted and written to two
 * cache files. If a fetch fails, those files are read back instead, but only when neither a cache
 * read nor a successful fetch has happened yet on this instance. A change of user territory or the
 * network becoming available starts a new fetch.
 */
namespace Nokia.Entertainment.Music.Client.Models.Configuration
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.Serialization;
    using System.Threading.Tasks;
    using Nokia.Entertainment.Music.Client.Models.Cryptography;
    using Nokia.Entertainment.Music.Client.Models.FileIO;
    using Nokia.Entertainment.Music.Client.Models.Networking;
    using Nokia.Music;
    using Nokia.Music.Features.Account.Entitlements;
    using Nokia.Music.Features.Platform;
    using Nokia.Music.Features.Utilities;
    using Nokia.Music.Private.Types.Account;
    using Nokia.Music.Private.Types.Config;
    using Nokia.Music.Private.Views;
    using Nokia.Music.Types;
    using IDeviceIdentifier = Nokia.Entertainment.Music.Client.Models.Application.IDeviceIdentifier;

    internal sealed class ApplicationConfiguration : InitialisableLockBase, IApplicationConfiguration
    {
        /// <summary>
        /// Holds the encrypted feature set that is applied to entitlements.
        /// </summary>
        private const string FeatureCacheFilename = "configuration.dat";
        /// <summary>
        /// Holds the encrypted client configuration.
        /// </summary>
        private const string ClientCacheFilename = "clientconfiguration.dat";
        /// <summary>
        /// Set by both a cache read and a successful fetch, so the cache is read at most once and
        /// never after live values have been loaded.
        /// </summary>
        private bool _cacheChecked;
        private IDeviceNetworkInformation _networkInformation;

        public ApplicationConfiguration(IDispatcher dispatch) : base(dispatch)
        {
        }

        public event Action ConfigurationFetched;

        [Inject]
        public IMusicClient MusicClient { private get; set; }

        [Inject]
        public ISetUserEntitlements UserEntitlements { private get; set; }

        [Inject]
        public ICryptoProvider CryptoProvider { private get; set; }

        [Inject]
        public IFileHandler FileIo { private get; set; }

        [Inject]
        public IDeviceIdentifier DeviceIdentifier { private get; set; }

        private ICulture _culture;
        [Inject]
        public ICulture Culture
        {
            private get { return _culture;}
            // Each assignment subscribes to the territory event of the culture being assigned.
            set
            {
                _culture = value;
                _culture.UserTerritoryChanged += CultureOnUserTerritoryChanged;
            }
        }

        /// <summary>
        /// Clears the featured stations so the previous territory's list is not kept, then starts a
        /// new fetch; the returned task is not awaited.
        /// </summary>
        private void CultureOnUserTerritoryChanged()
        {
           
               
                if (this.DefaultFeaturedStations != null)
                {
                    this.DefaultFeaturedStations.Clear();
                }
                this.InitialiseCore();
               
            
        }

        [Inject]
        public IDeviceNetworkInformation NetworkInformation
        {
            private get
            {
                return this._networkInformation;
            }

            set
            {
                // Rejects null so the event subscription below always has a target.
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                // A second assignment throws, which prevents a second handler from being
                // subscribed.
                if (this._networkInformation != null)
                {
                    throw new InvalidOperationException("NetworkInformation should be set once by injection");
                }

                this._networkInformation = value;
                this._networkInformation.IsNetworkAvailableChanged += this.OnIsNetworkAvailableChanged;
            }
        }

        /// <summary>
        /// Refetches only when the network becomes available; a loss of network does nothing.
        /// </summary>
        private async void OnIsNetworkAvailableChanged(bool hasNetwork)
        {
            if (hasNetwork)
            {
                await this.InitialiseCore();
            }
        }

        public int TrackTimeToLiveInHours
        {
            get
            {
                // Fixed at 72 hours, whatever the configuration says.
                return 72;
            }
        }

        public PremiumOfferings Offerings { get; private set; }

        public MusicClientConfiguration ClientConfiguration { get; private set; }

        public IList<Mix> DefaultFeaturedStations { get; private set; }

        /// <summary>
        /// Applies the cached features only if the file gives a value, but always overwrites
        /// ClientConfiguration, with null when the file is missing or unreadable.
        /// </summary>
        internal async Task InitialiseFromCache()
        {
            if (!this._cacheChecked)
            {
                this._cacheChecked = true;

                var features = await this.GetConfigurationFromCache<FeatureConfiguration>(FeatureCacheFilename);
                if (features != null)
                {
                    this.UserEntitlements.SetStandardEntitlement(features);
                }

                this.ClientConfiguration = await this.GetConfigurationFromCache<MusicClientConfiguration>(ClientCacheFilename);
            }
        }

        protected override async Task<bool> InitialiseCore()
        {
            var uuid = this.DeviceIdentifier.Model;
            var notifier = this.DeviceIdentifier.Manufacturer;
            // A blank or whitespace manufacturer or model is sent as "Unknown".
            var request = new HomeView() {Manufacturer = !string.IsNullOrWhiteSpace(notifier) ? notifier : "Unknown", Model = !string.IsNullOrWhiteSpace(uuid) ? uuid : "Unknown"};
            var getViewResponse = await this.MusicClient.GetViewAsync<HomeView>(request);
            if (!getViewResponse.Succeeded)
            {
                // Try to pick up any cached values before bailing out
                await this.InitialiseFromCache();
                // Returns true even on failure, so the caller cannot tell a cached result from a
                // live one; ConfigurationFetched is not raised on this path.
                return true;
            }

            var view = getViewResponse.Result;

            // Marks the cache as checked so that a later InitialiseFromCache call cannot replace
            // these live values with older cached ones.
            this._cacheChecked = true;

            if (view.ServerUtcTime != null)
            {
                // Calibrates ServerTime only when the view includes a server time.
                ServerTime.Calibrate(view.ServerUtcTime.Value);
            }

            var features = view.DefaultFeatures;
            if (features != null)
            {
                this.UserEntitlements.SetStandardEntitlement(features);

                // Entitlements are set before caching, so a caching failure does not affect them.
                await this.TryCacheConfiguration(features, FeatureCacheFilename);
            }

            // Offerings and featured stations are never cached, so they stay null until a fetch
            // succeeds.
            this.Offerings = view.PremiumOfferings;
            this.DefaultFeaturedStations = view.RadioStations;
            this.ClientConfiguration = view.Configuration;
            if (this.ClientConfiguration != null)
            {
                await this.TryCacheConfiguration(this.ClientConfiguration, ClientCacheFilename);
            }
            // Raised only after a successful fetch, once all properties have been assigned.
            if (this.ConfigurationFetched!=null)
            {
                this.ConfigurationFetched();
            }
            
            return true;
        }

        /// <summary>
        /// Serializes into memory with DataContractSerializer, encrypts the bytes, and copies the
        /// result to the named file.
        /// </summary>
        private async Task TryCacheConfiguration<T>(T configuration, string filename)
        {
            try
            {
                using (var writeStream = new MemoryStream())
                {
                    // get configuration
                    var dcs = new DataContractSerializer(typeof(T));
                    dcs.WriteObject(writeStream, configuration);

                    // encrypt and write
                    using (
                        var encryptedStream =
                            await this.CryptoProvider.EncryptStreamAsync(writeStream))
                    {
                        // Rewinds the stream so the copy starts at its first byte rather than at
                        // the end.
                        encryptedStream.Position = 0;
                        await this.FileIo.CopyToAsync(encryptedStream.AsInputStream(), filename);
                    }
                }
            }
            catch (Exception)
            {
                // If there's a problem caching, ignore and move on
            }
        }

        /// <summary>
        /// Returns default(T), which is null for these configuration types, when the file is
        /// missing (a null stream) or when reading, decryption or deserialization throws.
        /// </summary>
        private async Task<T> GetConfigurationFromCache<T>(string filename)
        {
            try
            {
                using (var readStream = await this.FileIo.ReadFromAsync(filename))
                {
                    if (readStream != null)
                    {
                        var decryptedStream = await this.CryptoProvider.DecryptStreamAsync(readStream);
                        // Disposes the decrypted stream as well as the file stream once the object
                        // has been read.
                        using (decryptedStream)
                        {
                            var dcs = new DataContractSerializer(typeof(T));
                            return (T)dcs.ReadObject(decryptedStream);
                        }     
                    }
                }
            }
            catch (Exception)
            {
                // Decryption issue, etc. Fallback to default values
            }

            return default(T);
        }
    }
}

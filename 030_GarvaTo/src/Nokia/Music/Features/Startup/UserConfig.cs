/*
 * Loads the user's store configuration at startup and whenever the territory changes.
 * LoadConfigAsync initialises the device details, then uses a cached configuration if one exists;
 * unless running as a background process, it also queues a refresh from the service. Without a
 * cache it waits for the service instead. InitializeFromServiceAsync builds a home view request
 * from the device details and the IdentifyTerritory flag, calibrates server time, and stores the
 * configuration, taste profile default and variants. It then raises ConfigurationUpdated, or
 * ConfigurationFailed for a non-refresh request that gets no result.
 */
namespace Nokia.Music.Features.Startup
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Nokia.Music.Features.ClientSpecific;
    using Nokia.Music.Features.Environment;
    using Nokia.Music.Features.Extensions;
    using Nokia.Music.Features.Player;
    using Nokia.Music.Features.Taste;
    using Nokia.Music.Features.Utilities;
    using Nokia.Music.Features.Utilities.Logging;
    using Nokia.Music.Features.Utilities.Timers;
    using ServerTime = Nokia.Music.Features.Utilities.Timers.ServerTime; // not System.ServerTime
    using Nokia.Music.Private;
    using Nokia.Music.Private.Types.Config;
    using Nokia.Music.Private.Views;

    public class UserConfig : IUserConfig
    {
        private IMusicClient _client;
        private IDeviceDetails _deviceDetails;
        private IChangeStoreConfiguration _config;
        private IClientSettings _clientSettings;
        private IDispatcher _dispatcher;
        private ISetVariants _variants;
        private ISetTasteProfile _profile;
        private bool _isBackgroundProcess;

        public UserConfig(IMusicClient client, IDeviceDetails deviceDetails, IChangeStoreConfiguration config, IClientSettings clientSettings, IDispatcher dispatcher, ISetTasteProfile profile, ISetVariants variants, bool isBackgroundProcess)
		{
			this._config = config;
			this._client = client;
			this._deviceDetails = deviceDetails;
			this._clientSettings = clientSettings;
			this._dispatcher = dispatcher;
            this._profile = profile;
            this._variants = variants;			

            // Starts true so the territory reported by the service is adopted;
            // ChangeTerritoryAsync clears it, and nothing here sets it back to true.
            this.IdentifyTerritory = true;
            this._isBackgroundProcess = isBackgroundProcess;
		}

        public event EventHandler ConfigurationUpdated;

        public event EventHandler ConfigurationFailed;

        public bool IdentifyTerritory { get; private set; }

        public ErrorState ErrorState { get; private set; }

        public bool StoreNotFound { get; private set; }

        public async Task<bool> LoadConfigAsync()
        {
            // Cleared on every load so an error from an earlier attempt doesn't persist into a
            // load served from the cache.
            this.ErrorState = ErrorState.None;

            // Must complete before InitializeFromServiceAsync reads Mcc, Mnc, manufacturer and
            // model into the request.
            await _deviceDetails.InitialiseAsync();

            bool stored = await this._config.LoadFromCache();
            if (stored)
            {
                Logger.Info(this, "Loading cached configuration for territory '{0}'", this._config.Territory);
                _clientSettings.SetTerritory(_config.Territory);

                // When application is pro-actively starting the httpstack (e.g. during Resume)
                // then do not refresh the configuration
                if (!_isBackgroundProcess)
                {
                    // Not awaited, so this method returns true from the cache at once.
                    // refreshConfig true keeps a null response from setting ErrorState or raising
                    // ConfigurationFailed while the cached configuration is already in use.
                    _dispatcher.ToBackground(() => this.InitializeFromServiceAsync(useCallerIp: true, refreshConfig: true));
                }
            }
            else
            {
                Logger.Info(this, "Loading user config from service");
                // With no cache, the method's result is whatever the service request reports.
                stored = await this.InitializeFromServiceAsync();
            }

            return stored;
        }

        public async Task ChangeTerritoryAsync(string territory)
		{
            // Set before the request so it goes out with IdentifyTerritory false, and the
            // territory set on the next line isn't overwritten by the one in the response.
            this.IdentifyTerritory = false;

            _clientSettings.SetTerritory(territory);
            await this.InitializeFromServiceAsync(useCallerIp: false);
		}

        private async Task<bool> InitializeFromServiceAsync(bool useCallerIp = true, bool refreshConfig = false)
		{
            var request = new UserHomeView
            {
                Mcc = _deviceDetails.Mcc,
                Mnc = _deviceDetails.Mnc,
                IdentifyTerritory = this.IdentifyTerritory,
                UseCallerIp = useCallerIp,
                Manufacturer = _deviceDetails.ManufacturerName,
                Model = _deviceDetails.ModelName
            };

			// ConfigureAwait(false) means the rest of this method, including the raised events,
			// may run away from the caller's context.
			var response = await _client.GetUserHomeViewAsync(request).ConfigureAwait(false);
            if (response.Result == null)
            {
                // Failure is reported only for requests that aren't background refreshes.
                if (!refreshConfig)
                {
                    this.ErrorState = response.AsGarvaToError();
                    this.ConfigurationFailed.SafeInvoke(this, new EventArgs());
                }
                
                return false;
            }

            if (response.Result != null && response.ServerUtcTime.HasValue)
            {
                ServerTime.Calibrate(response.ServerUtcTime.Value);
            }

            bool succeeded = false;
            // A successful response with StoreNotFound false replaces the stored configuration. A
            // response that is neither successful nor StoreNotFound falls through both branches
            // and returns false without raising any event or changing ErrorState.
            if (response.Succeeded && !response.Result.StoreNotFound)
            {
                StoreConfiguration storeConfig = this.CreateStoreConfigFromHomeView(response.Result);
                await _config.SetConfiguration(storeConfig);

                // The default profile state is true only when at least one taste favourite came
                // back.
                this._profile.SetDefaultProfileState((response.Result.TasteFavourites != null && response.Result.TasteFavourites.Count > 0));

                this._variants.Set(response.Result.Variants.ToDictionary(kvp => kvp.Key, kvp => kvp.Value));

                this.ErrorState = ErrorState.None;
                this.StoreNotFound = false;

                // Only while identifying the territory, and only if the response names one, so an
                // empty territory never replaces the current setting.
                if (this.IdentifyTerritory && response.Result.Configuration != null && !string.IsNullOrEmpty(response.Result.Configuration.Territory))
                {
                    _clientSettings.SetTerritory(response.Result.Configuration.Territory);
                }
                
                succeeded = true;
                this.ConfigurationUpdated.SafeInvoke(this, new EventArgs());
            }
            else if (response.Result != null && response.Result.StoreNotFound)
            {
                // A missing store still counts as success: ConfigurationUpdated is raised, but the
                // stored configuration and variants stay unchanged.
                this.ErrorState = ErrorState.None;
                this.StoreNotFound = true;

                succeeded = true;

                this.ConfigurationUpdated.SafeInvoke(this, new EventArgs());
            }

            return succeeded;
        }

        /// <summary>
        /// Returns null for a null view, though the caller only passes a non-null result.
        /// </summary>
        private StoreConfiguration CreateStoreConfigFromHomeView(UserHomeView homeView)
        {
            if (homeView != null)
            {
                return new StoreConfiguration
                {
                    ClientOfferings = homeView.PremiumOfferings,
                    FeatureConfiguration = homeView.DefaultFeatures,
                    MusicClientConfiguration = homeView.Configuration
                };
            }

            return null;
        }
    }
}

namespace Nokia.Music.Features.HomeView
{
    using System;
    using System.Threading.Tasks;
    using Nokia.Music.Features.ClientSpecific;
    using Nokia.Music.Features.Environment;
    using Nokia.Music.Features.Extensions;
    using Nokia.Music.Features.Player;
    using Nokia.Music.Features.Utilities;
    using Nokia.Music.Features.Utilities.Logging;
    using Nokia.Music.Features.Utilities.Timers;
    using ServerTime = Nokia.Music.Features.Utilities.Timers.ServerTime; // not System.ServerTime
    using Nokia.Music.Private.Types.Config;
    using Nokia.Music.Private.Views;

    /// <summary>
    /// Client Config implementation
    /// </summary>
    public sealed class ClientConfigurationManager : InitialisableLockBase, IClientConfigurationManager
    {
        /// <summary>
        /// Event raised after a successfull update has been setup requiring the states to update
        /// </summary>
        public event EventHandler ConfigurationUpdated;

        /// <summary>
        /// Event raised after a failed attempt to update the configuration
        /// </summary>
        public event EventHandler ConfigurationFailed;

        private readonly IDeviceDetails _deviceDetails;
        private readonly IMusicClient _musicClient;
        
        private readonly IApplicationSettings _applicationSettings;
        private readonly IClientSettings _clientSettings;
        private readonly IChangeStoreConfiguration _currentStoreConfiguration;
        
        private readonly bool _loadFromCache;

        /// <summary>
        /// Initializes a new instance of the ClientConfigurationManager class.
        /// </summary>
        /// <param name="dispatcher">Dispatcher</param>
        /// <param name="musicClient">Music client</param>
        /// <param name="deviceDetails">Device Details</param>
        /// <param name="applicationSettings">Application Settings</param>
        /// <param name="clientSettings">Client Settings</param>
        /// <param name="currentStoreConfiguration">Current Store Configuration</param>
        /// <param name="loadFromCache">Load From Cache</param>
        public ClientConfigurationManager(
            IDispatcher dispatcher,
            IMusicClient musicClient,
            IDeviceDetails deviceDetails,
            IApplicationSettings applicationSettings,
            IClientSettings clientSettings,
            IChangeStoreConfiguration currentStoreConfiguration,
            bool loadFromCache = default(bool))
            : base(dispatcher)
        {
            this._musicClient = musicClient;
            this._deviceDetails = deviceDetails;

            this._applicationSettings = applicationSettings;
            this._clientSettings = clientSettings;
            this._currentStoreConfiguration = currentStoreConfiguration;
            
            this._loadFromCache = loadFromCache;
            // Until ChangeTerritoryAsync is called, requests ask the service to work out the
            // territory.
            this.IdentifyTerritory = true;
        }

        /// <summary>
        /// Gets a value indicating whether gets the updated offerings flag.
        /// </summary>
        public bool ConfigLoaded
        {
            get { return this._currentStoreConfiguration.StoreExists; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the client configuration needs to identify the current territory
        /// </summary>
        public bool IdentifyTerritory { get; set; }

        /// <summary>
        /// Gets the last error state of the store load
        /// </summary>
        public ErrorState ErrorState { get; private set; }

        /// <summary>
        /// Gets the storeConfiguration
        /// </summary>
        public StoreConfiguration StoreConfiguration
        {
            get
            {
                return this._currentStoreConfiguration.StoreConfiguration;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether a store is supported denoted by the not found response
        /// </summary>
        public bool StoreNotFound { get; set; }

        protected override async Task<bool> InitialiseCore()
        {
            // The error from a previous attempt is cleared so that a successful cached load does
            // not report a stale failure.
            this.ErrorState = ErrorState.None;

            // Device details must be ready before a request is built, because it reads MCC, MNC,
            // manufacturer and model from them.
            await this._deviceDetails.InitialiseAsync();

            var cachedStoreLoaded = await this._currentStoreConfiguration.LoadFromCache();

            if (cachedStoreLoaded)
            {
                Logger.Info(
                    this, 
                    "Loading cached configuration for territory '{0}'", 
                    this._currentStoreConfiguration.Territory);

                // The cached territory is applied before any background refresh, so client
                // settings match the cached store straight away.
                this._clientSettings.SetTerritory(this._currentStoreConfiguration.Territory);

                if (!this._loadFromCache)
                {
                    // The refresh runs with refreshConfig set, so a failure keeps the cached
                    // configuration and raises no ConfigurationFailed event.
                    this.Dispatch.ToBackground(() => this.RefreshClientConfigurationManager());
                }
            }

            // Reload the configuration from the service only if the cache was not loaded and we are not restricted to the cache
            var updated = cachedStoreLoaded || this._loadFromCache ||
                          await this.InitializeFromServiceAsync(true, false);

            // True when the cache loaded or cache-only mode is on, even if nothing was fetched;
            // otherwise it reflects the service call.
            return updated;
        }

        public async Task ChangeTerritoryAsync(string territory)
        {
            // This must be turned off before the request, or the service would override the chosen
            // territory and it would not be passed to SetConfiguration.
            this.IdentifyTerritory = false;
            this._clientSettings.SetTerritory(territory);
            // The result is ignored; callers learn the outcome through ConfigurationUpdated,
            // ConfigurationFailed and ErrorState.
            await this.InitializeFromServiceAsync(false);
        }

        private async Task<bool> InitializeFromServiceAsync(bool useCallerIp = true, bool refreshConfig = false)
        {
            var request = new Nokia.Music.Private.Views.HomeView
                {
                    Mcc = this._deviceDetails.Mcc,
                    Mnc = this._deviceDetails.Mnc,
                    IdentifyTerritory = this.IdentifyTerritory,
                    UseCallerIp = useCallerIp,
                    Manufacturer = this._deviceDetails.ManufacturerName,
                    Model = this._deviceDetails.ModelName
                };

            var response = await this._musicClient.GetHomeViewAsync(request).ConfigureAwait(false);
                
            if (response.Result == null)
            {
                // Background refreshes fail silently, leaving ErrorState and listeners unchanged,
                // because a cached configuration is already in use.
                if (!refreshConfig)
                {
                    this.ErrorState = response.AsGarvaToError();
                    this.ConfigurationFailed.SafeInvoke(this, new EventArgs());
                }

                return false;
            }

            if (response.Result != null && response.Result.ServerUtcTime != null)
            {
                // Server time is calibrated whenever the service sends it, even if the store is
                // later reported as not found.
                ServerTime.Calibrate(response.Result.ServerUtcTime.Value);
            }

            var offeringsUpdated = false;

            if (response.Succeeded && !response.Result.StoreNotFound)
            {
                var storeConfiguration = this.CreateStoreConfigFromHomeView(response.Result);
                
                await this._currentStoreConfiguration.SetConfiguration(storeConfiguration);

                this.ErrorState = ErrorState.None;
                this.StoreNotFound = false;

                if (this.IdentifyTerritory)
                {
                    // Only a non-empty territory from the service replaces the current setting, so
                    // an empty value keeps the previous one.
                    if (response.Result.Configuration != null && !string.IsNullOrEmpty(response.Result.Configuration.Territory))
                    {
                        this._clientSettings.SetTerritory(response.Result.Configuration.Territory);
                    }
                }

                offeringsUpdated = true;

                this.ConfigurationUpdated.SafeInvoke(this, new EventArgs());
            }
            else
            {
                // When the response has a result that is neither successful nor not-found, nothing
                // is raised, ErrorState keeps its value and false is returned.
                if (response.Result != null && response.Result.StoreNotFound)
                {
                    this.ErrorState = ErrorState.None;
                    // StoreNotFound is set here and reset by a later successful load.
                    this.StoreNotFound = true;

                    // A not-found store counts as a completed update, so listeners refresh and the
                    // initialisation reports success.
                    offeringsUpdated = true;

                    this.ConfigurationUpdated.SafeInvoke(this, new EventArgs());
                }
            }

            return offeringsUpdated;
        }

        private StoreConfiguration CreateStoreConfigFromHomeView(Nokia.Music.Private.Views.HomeView homeView)
        {
            // Sections are copied by reference from the home view; each one may still be null,
            // which the safe accessor extensions handle.
            return (homeView == null) ? null : new StoreConfiguration {
                            ClientOfferings = homeView.PremiumOfferings,
                            FeatureConfiguration = homeView.DefaultFeatures,
                            MusicClientConfiguration = homeView.Configuration
                        };
        }

        private Task RefreshClientConfigurationManager()
        {
            return this.InitializeFromServiceAsync(true, true);
        }
    }
}

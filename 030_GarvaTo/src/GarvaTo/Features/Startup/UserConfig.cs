/*
 * Fetches the user home view from the music service, caches its raw response in userconfig.dat and
 * applies it to the store configuration, taste profile, variants, territory, subscriptions and
 * payment providers. Both service paths go through DoInitialisationFromService, which also
 * registers a repeat fetch every NumberMinutesBeforeRefresh minutes, while LoadCachedContent
 * re-parses and applies a cached view. ConfigurationUpdated follows each applied view, and
 * ConfigurationFailed follows a non-refresh fetch without a result. In a background process no
 * request is made and the cache is never cleared.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using GarvaTo.Features.Account.Subscriptions;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Environment;
using GarvaTo.Features.Extensions;
using GarvaTo.Features.Player;
using GarvaTo.Features.Purchase;
using GarvaTo.Features.Taste;
using GarvaTo.Features.Utilities;
using GarvaTo.Features.Utilities.Logging;
using GarvaTo.Features.Utilities.Timers;
using Nokia.Music.Private.Serialisation;
using Nokia.Music.Private.Types.Account;
using Nokia.Music.Private.Types.Config;
using Nokia.Music.Private.Views;
using Nokia.Music;
using Nokia.Music.Private.Types.Payments;
using ServerTime = GarvaTo.Features.Utilities.Timers.ServerTime;

namespace GarvaTo.Features.Startup
{
	public class UserConfig : CachingModelBase, IUserConfig
	{
	    /// <summary>
	    /// 360 minutes, so a refresh comes six hours after each registration.
	    /// </summary>
	    private const int NumberMinutesBeforeRefresh = 360;

        private IMusicClient _client;
		private IDeviceDetails _deviceDetails;
		private IChangeStoreConfiguration _config;
        private IClientSettings _clientSettings;
        private ISetVariants _variants;
        private ISetTasteProfile _profile;
		private ISetSubscriptions _subscriptions;
		private ISetPaymentProviders _paymentProviders;
        private IAppSessionEventTrigger _appSessionEventTrigger;
		/// <summary>
		/// When true, InitializeFromServiceAsync returns false without a request,
		/// BackgroundInitialiseFromService reports success without fetching, and ClearCache does
		/// nothing.
		/// </summary>
		private bool _isBackgroundProcess = false;

		internal override string CacheFilename
		{ 
			get { return "userconfig.dat"; }
		}

		public UserConfig(IMusicClient client, 
                          IDeviceDetails deviceDetails,
                          IChangeStoreConfiguration config, 
                          IClientSettings clientSettings,
                          IDispatcher dispatcher,
                          ISetTasteProfile profile,
                          ISetVariants variants,
						  ISetSubscriptions subscriptions,
						  ISetPaymentProviders paymentProviders,
						  ISerialiser serialiser,
                          IAppSessionEventTrigger appSessionEventTrigger,
						  bool isBackgroundProcess)  : base(serialiser, dispatcher)
		{
			_config = config;
			_client = client;
			_deviceDetails = deviceDetails;
            _clientSettings = clientSettings;			
            _profile = profile;
            _variants = variants;
			_subscriptions = subscriptions;
			_paymentProviders = paymentProviders;
            _appSessionEventTrigger = appSessionEventTrigger;

            // Starts true and only ChangeTerritoryAsync clears it; it is sent with each request
            // and decides whether LoadConfig copies the response's territory into settings.
            IdentifyTerritory = true;
			_isBackgroundProcess = isBackgroundProcess;
		}

		public event EventHandler ConfigurationUpdated;
		public event EventHandler ConfigurationFailed;

		public bool IdentifyTerritory { get; private set; }
		public ErrorState ErrorState { get; private set; }
        public bool StoreNotFound { get; private set; }
		public Profile Profile { get; private set; }

		protected async override Task<bool> InitialiseFromService()
		{
		    return await DoInitialisationFromService(() => InitializeFromServiceAsync());
		}

		protected async override Task<bool> BackgroundInitialiseFromService()
		{
            if (_isBackgroundProcess)
            {
                return true;
            }

            // Refresh mode: a failed fetch here leaves ErrorState untouched and raises no
            // ConfigurationFailed.
            return await DoInitialisationFromService(() => InitializeFromServiceAsync(true, true));
		}

		private async Task<bool> DoInitialisationFromService(Func<Task<bool>> serviceInitialisation)
		{
		    var successfulInitialisation = await serviceInitialisation();

		    // The periodic refresh is registered after every attempt, successful or not, and
		    // itself runs in refresh mode; the last argument passes whether this attempt failed.
		    _appSessionEventTrigger.RegisterEvent(() => InitializeFromServiceAsync(true, true),
                                                  TimeSpan.FromMinutes(NumberMinutesBeforeRefresh), !successfulInitialisation);

		    return successfulInitialisation;
		}

        protected override bool LoadCachedContent(CacheObject cacheObject)
        {
            // Re-parses the raw JSON stored by InitializeFromServiceAsync and applies it exactly
            // like a live response.
            var cachedView = new UserHomeView();
            cachedView.FromJToken(JObject.Parse(cacheObject.Content));
            LoadConfig(cachedView);

            if (ConfigurationUpdated != null)
            {
                ConfigurationUpdated(this, new EventArgs());
            }

            return true;
        }

		public async Task ClearCache()
		{
		    if (!_isBackgroundProcess)
		    {
                await WriteToCache(null);
		    }
		}

	    protected override TimeSpan? CacheExpiryPeriod { get { return null; } }

		/// <summary>
		/// When the store is not found, only ErrorState and StoreNotFound change, and everything
		/// applied earlier stays in place.
		/// </summary>
		private void LoadConfig(UserHomeView view)
		{
			if (view.StoreNotFound == false) 
			{
				var config = CreateStoreConfigFromHomeView(view);
				_config.SetConfiguration(config);
				
			    // The default profile state is true only when the view has at least one taste
			    // favourite.
			    _profile.SetDefaultProfileState(view.TasteFavourites != null && view.TasteFavourites.Count > 0);

				// Copies the variants into a new dictionary before handing them on.
				_variants.Set(view.Variants.ToDictionary(kvp => kvp.Key, kvp => kvp.Value));
				Profile = view.Profile;
				ErrorState = ErrorState.None;
				StoreNotFound = false;

                if (IdentifyTerritory)
                {
                    if (!String.IsNullOrEmpty(view.Territory))
                    {
                        // Set TerritoryId in settings first because many things depend on it.
                        _clientSettings.SetTerritory(view.Territory);
                    }
                    else if (view.Configuration != null && !String.IsNullOrEmpty(view.Configuration.Territory))
                    {
                        // Only pick up value in configuration if top level Territory is empty.
                    	_clientSettings.SetTerritory(view.Configuration.Territory);
                    }
                }
                
                // Null subscriptions or providers in the view are skipped, so values from an
                // earlier view stay in place.
                SetSubscriptions(view.Subscriptions);
				SetPaymentProviders(view.AvailableProviders);
			}
			else
			{
				ErrorState = ErrorState.None;
				StoreNotFound = true;
			}
		}
	    
		/// <summary>
		/// Returns whether there is a valid configuration, this includes having loaded a cached version
		/// </summary>
		/// <param name="forceRefresh">Try and get the latest version</param>
		public async Task<bool> LoadConfigAsync(bool forceRefresh = false)
		{
			// A forced refresh empties the cache first, except in a background process.
			if (forceRefresh && !_isBackgroundProcess)
			    await ClearCache();

			await _deviceDetails.InitialiseAsync();
			// Reset so that InitialiseAsync sees the model as not yet initialised; device details
			// are initialised first because the request reads Mcc, Mnc, manufacturer and model
			// from them.
			IsInitialised = false;
			return await InitialiseAsync();
		}

		/// <summary>
		/// Changes territory and gets new config from service. Service returns the config but what it is doing is changing the
		/// external facing logic to present country specific content
		/// </summary>
		/// <param name="territory">Two char territory ISO code</param>
		public async Task ChangeTerritoryAsync(string territory)
		{
            // We don't want to identify the users territory again once we've set it
            // otherwise we'll override the value that we are trying to set here.
		    IdentifyTerritory = false;

			// The territory is stored before the fetch, and with IdentifyTerritory now false the
			// response's territory is not copied back over it.
			_clientSettings.SetTerritory(territory);
            // Without the caller IP and not in refresh mode, so a failure sets ErrorState and
            // raises ConfigurationFailed; the boolean result is not used.
            await InitializeFromServiceAsync(false, false);
		}

		private async Task<bool> InitializeFromServiceAsync(bool useCallerIp = true, bool refreshConfig = false)
		{
            if (!_isBackgroundProcess)
            {
                var request = new UserHomeView
                {
                    Mcc = _deviceDetails.Mcc,
                    Mnc = _deviceDetails.Mnc,
                    IdentifyTerritory = IdentifyTerritory,
                    UseCallerIp = useCallerIp,
                    Manufacturer = _deviceDetails.ManufacturerName,
                    Model = _deviceDetails.ModelName
                };

                // ConfigureAwait(false) lets the rest of the method, including cache writing and
                // event raising, continue off the calling synchronisation context.
                var response = await _client.GetUserHomeViewAsync(request).ConfigureAwait(false);

                // In refresh mode a missing result fails quietly; otherwise the error is taken
                // from the response and ConfigurationFailed is raised.
                if (response.Result == null)
                {
                    if (!refreshConfig)
                    {
                        ErrorState = response.AsGarvaToError();
                        this.SafeInvoke(ConfigurationFailed, new EventArgs());
                    }

                    return false;
                }

                if (response.Result != null && response.Result.ServerUtcTime != null)
                    ServerTime.Calibrate(response.Result.ServerUtcTime.Value);
                
                // The raw response is cached before it is applied, so the cache holds the same
                // JSON that LoadCachedContent later parses.
                await WriteToCache(response.RawResponse);

                LoadConfig(response.Result);

                if (ConfigurationUpdated != null)
                {
                    ConfigurationUpdated(this, new EventArgs());
                }

                return true;
            }
            return false;
		}

		private void SetSubscriptions(Nokia.Music.Private.Types.Account.Subscriptions subscriptions)
		{
			if (subscriptions != null)
			{
				_subscriptions.SetSubscriptions(subscriptions);
			}
		}

		private void SetPaymentProviders(AvailableProviders availableProviders)
		{
			if (availableProviders != null)
			{
				_paymentProviders.SetPaymentProviders(availableProviders);
			}
		}

		/// <summary>
		/// Copies active features, territory and exclusivity from the view; null only for a null
		/// view.
		/// </summary>
		private StoreConfiguration CreateStoreConfigFromHomeView(UserHomeView homeView)
		{
			if (homeView != null)
			{
                return new StoreConfiguration
                {
					FeatureConfiguration = homeView.ActiveFeatures,
					Territory = homeView.Territory,
					Exclusivity = homeView.Exclusivity
                };
            }
			return null;
		}
	}
}

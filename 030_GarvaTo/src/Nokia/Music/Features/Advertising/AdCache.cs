/*
 * Keeps an in-memory list of adverts, fills it from the music API on demand, and hands the adverts
 * out one at a time by type. ConsumeAdvertAsync first refills the list when no advert of the
 * requested type is left, then takes the first matching advert and removes it from the list.
 * Refills go through UpdateCacheAsync, which waits on a one-slot semaphore so only one refill runs
 * at a time. It then moves the account to the anonymous state, builds request parameters from
 * device details, and appends the returned adverts whose type matches. Additions and removals on
 * the list happen under a separate lock object.
 */
namespace Nokia.Music.Features.Advertising
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using Nokia.Music.Features.Account;
    using Nokia.Music.Features.ClientSpecific;
    using Nokia.Music.Private.Types.Advertising;
    using Nokia.Music.Types;

    public class AdCache : IAdCache
    {
        /// <summary>
        /// Requested pixel sizes are 480x50 for banners and 600x500 for overlays; any type other
        /// than Overlay is given the banner size.
        /// </summary>
        private const int BannerHeight = 50;
        private const int OverlayHeight = 500;
        private const int BannerWidth = 480;
        private const int OverlayWidth = 600;
        /// <summary>
        /// Each refill asks the API for this many adverts, so one fetch requests a single advert.
        /// </summary>
        private const int MinimumCachedAds = 1;
        private readonly IMusicClient _apiClient;
        private readonly IDeviceDetails _deviceDetails;
        private readonly IAccount _account;
        private readonly List<IAdvert> _adverts;
        private readonly Platform _platform;
        private readonly IDispatcher _dispatcher;
        /// <summary>
        /// Serialises whole refill operations across their awaits, which the plain lock below
        /// cannot be held over.
        /// </summary>
        private readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1);
        private readonly object _lock = new object();

        public AdCache(IMusicClient apiClient, IDeviceDetails deviceDetails, IAccount account, Platform platform, IDispatcher dispatcher)
        {
            _apiClient = apiClient;
            _deviceDetails = deviceDetails;
            _account = account;
            _platform = platform;
            _dispatcher = dispatcher;
            _adverts = new List<IAdvert>();
        }

        /// <summary>
        /// Returns null when, even after a refill, no advert of the type is cached, for example
        /// after a failed request or an empty response.
        /// </summary>
        public async Task<IAdvert> ConsumeAdvertAsync(AdType type, AdTriggerType trigger)
        {
            await this.RefreshCacheAsync(type, trigger).ConfigureAwait(false);

            IAdvert item = _adverts.FirstOrDefault(x => x.Type == type);

            lock (_lock)
            {
                // An index of -1 skips the removal, and the item is returned as found.
                int adIndex = _adverts.IndexOf(item);

                if (_adverts != null && adIndex != -1)
                {
                    _adverts.RemoveAt(adIndex);
                }
            }

            return item;
        }

        public int Count
        {
            get { return _adverts.Count; }
        }

        /// <summary>
        /// Each enabled type is fetched in turn with the Present trigger, whatever is already
        /// cached.
        /// </summary>
        public async Task PreFetchAsync(bool bannersEnabled, bool overlayEnabled)
        {
            if (bannersEnabled)
            {
                await this.UpdateCacheAsync(AdType.Banner, AdTriggerType.Present).ConfigureAwait(false);
            }

            if (overlayEnabled)
            {
                await this.UpdateCacheAsync(AdType.Overlay, AdTriggerType.Present).ConfigureAwait(false);
            }
        }

        public async Task UpdateCacheAsync(AdType type, AdTriggerType trigger)
        {
            try
            {
                await _semaphore.WaitAsync();
                // Any status other than Ok leaves the cache unchanged without raising an error.
                var result = await _account.ToStateAsync(AccountStateRequirement.Anonymous);
                if (result.Status == AuthStatus.Ok)
                {
                    AdRequestParameters parameters = await this.GetParametersAsync(type, MinimumCachedAds, trigger).ConfigureAwait(false);
                    Response<List<Ad>> ads = await _apiClient.GetAdsAsync(parameters).ConfigureAwait(false);
                    if (!this.CheckAdvertForError(ads))
                    {
                        lock (_lock)
                        {
                            if (_adverts != null)
                            {
                                // The response is filtered by type, and each matching Ad is
                                // converted with Advert.FromAd before being appended.
                                this._adverts.AddRange(ads.Result.Where(x => x.Type == type).Select(Advert.FromAd));
                            }
                        }
                    }
                }
            }
            finally
            {
                // Releasing in finally keeps a failed account or API call from blocking later
                // refills.
                _semaphore.Release();
            }
        }

        private async Task RefreshCacheAsync(AdType type, AdTriggerType trigger, bool forceRefresh = false)
        {
            // A refill happens only when no advert of this type remains, or when forceRefresh is
            // true.
            int numberAdverts = _adverts.Count(x => x.Type == type);

            if (numberAdverts == 0 || forceRefresh)
            {
                await UpdateCacheAsync(type, trigger);
            }
        }

        private async Task<AdRequestParameters> GetParametersAsync(AdType adType, int numberOfAdsToRequest, AdTriggerType trigger)
        {
            var id = await _deviceDetails.GetAdvertisingId();

            // Mcc or Mnc strings that do not parse as integers are sent as null instead of failing
            // the request.
            var hasMobileCountryCode = int.TryParse(_deviceDetails.Mcc, out int mobileCountryCode);
            var hasMobileNetworkCode = int.TryParse(_deviceDetails.Mnc, out int mobileNetworkCode);

            // The advertising id is always sent as Id and also copied into the single field for
            // the current platform, with the others left null. For any other Platform value, only
            // Id is set.
            var parameters = new AdRequestParameters
            {
                Id = id,
                AndroidId = _platform == Platform.Android ? id : null,
                Idfa = _platform == Platform.iOS ? id : null,
                Wuid = _platform == Platform.Windows ? id : null,
                Waid = _platform == Platform.WindowsPhone ? id : null,
                AdType = adType,
                Height = adType == AdType.Overlay ? OverlayHeight : BannerHeight,
                Width = adType == AdType.Overlay ? OverlayWidth : BannerWidth,
                Count = numberOfAdsToRequest,
                Platform = _platform,
                Trigger = trigger,
                Mcc = hasMobileCountryCode ? mobileCountryCode : (int?)null,
                Mnc = hasMobileNetworkCode ? mobileNetworkCode : (int?)null, 
                Manufacturer = _deviceDetails.ManufacturerName,
                Model = _deviceDetails.ModelName
            };

            return parameters;
        }

        private bool CheckAdvertForError(Response<List<Ad>> result)
        {
            // True means the response is unusable: the response or its result list is null, or it
            // did not succeed.
            return result == null || result.Result == null || !result.Succeeded;
        }
    }
}

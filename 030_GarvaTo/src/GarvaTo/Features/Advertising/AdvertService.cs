/*
 * Fetches ads from the music API on demand and hands them out one at a time. GetAdvertAsync first
 * runs UpdateAdvertAsync, which lets one caller through at a time. That step requires the account
 * to reach the Anonymous state and continues only on an Ok status. It then builds request
 * parameters from device, client and location details and appends the returned ads of the
 * requested type to a shared list. Finally the first queued advert of that type is taken out under
 * a lock, so leftovers from earlier fetches are served first, and null is returned when none are
 * queued.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GarvaTo.Features.Account;
using GarvaTo.Features.ClientSpecific;
using Nokia.Music.Private.Commands.Custom;
using Nokia.Music.Private.Types.Advertising;
using Nokia.Music;

namespace GarvaTo.Features.Advertising
{
    public class AdvertService : IAdvertService
    {
        /// <summary>
        /// Requested ad sizes: an overlay asks for 600 wide by 500 high, any other type for 480 by
        /// 50.
        /// </summary>
        private const int BannerHeight = 50;
        private const int OverlayHeight = 500;
        private const int BannerWidth = 480;
        private const int OverlayWidth = 600;
        private readonly IMusicClient _apiClient;
        private readonly IDeviceDetails _deviceDetails;
        private readonly IAccount _account;
        /// <summary>
        /// Queue of fetched adverts shared between the fetch and take steps; after construction
        /// every read or write of it happens under _lock.
        /// </summary>
        private readonly List<IAdvert> _adverts;
        private readonly IDeviceLocation _deviceLocation;
        private readonly IClientDetails _clientDetails;
        /// <summary>
        /// A lock cannot span the awaits in UpdateAdvertAsync, so this semaphore serialises whole
        /// fetches while _lock guards only the brief list access.
        /// </summary>
        private readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1);
        private readonly object _lock = new object();

        public AdvertService(IMusicClient apiClient, IDeviceDetails deviceDetails, IAccount account, IClientDetails clientDetails, IDeviceLocation deviceLocation)
        {
            _apiClient = apiClient;
            _deviceDetails = deviceDetails;
            _account = account;
            _deviceLocation = deviceLocation;
            _clientDetails = clientDetails;
            _adverts = new List<IAdvert>();
        }

        public async Task<IAdvert> GetAdvertAsync(AdType type, AdTriggerType trigger, string mixId)
        {
            // Every call fetches again, even when a matching advert is already queued.
            await UpdateAdvertAsync(type, trigger, mixId).ConfigureAwait(false);
            IAdvert advert;
            lock (_lock)
            {
                // FirstOrDefault yields null when nothing of this type is queued; IndexOf(null)
                // then gives -1, because queued entries come from FromAd and are never null, so
                // nothing is removed.
                advert = _adverts.FirstOrDefault(x => x.Type == type);
                var index = _adverts.IndexOf(advert);
                if (_adverts != null && index != -1) 
                {
                    _adverts.RemoveAt(index);
                }
            }
            return advert;
        }

        private async Task UpdateAdvertAsync(AdType type, AdTriggerType trigger, string mixId)
        {
            try
            {
                await _semaphore.WaitAsync();

                var authResult = await _account.ToStateAsync(AccountStateRequirement.Anonymous);
                // On any other status nothing is fetched, and the finally block still releases the
                // semaphore.
                if (authResult.Status == AuthStatus.Ok)
                {
                    var adParameters = await GetParametersAsync(type, trigger, mixId).ConfigureAwait(false);
                    var result = await _apiClient.GetAdsAsync(adParameters).ConfigureAwait(false);
                    // A null response, a null result list or an unsuccessful response leaves the
                    // queue unchanged.
                    if (!CheckAdvertForError(result))
                    {
                        lock (_lock)
                        {
                            if (_adverts == null)
                                return;

                            // Results are filtered again to the requested type, so ads of other
                            // types returned by the API are dropped rather than queued.
                            _adverts.AddRange(result.Result.Where(x => x.Type == type).Select(Advert.FromAd));
                        }
                    }
                }
            }
            finally
            {
                _semaphore.Release();
            }
        }

        private async Task<AdRequestParameters> GetParametersAsync(AdType adType, AdTriggerType trigger, string mixId = "",
            int numberOfAdsToRequest = 1)
        {
            // The one advertising id is copied into the field for the client platform; on
            // WindowsPhone8 it fills both Wuid and Waid, and fields for other platforms stay null.
            var id = await _deviceDetails.GetAdvertisingId();
            int mcc;
            int mnc;
            // Mcc and Mnc are sent only when they parse as integers, e.g. "234" becomes 234, while
            // a non-numeric value is sent as null rather than 0.
            var validMcc = int.TryParse(_deviceDetails.Mcc, out mcc);
            var validMnc = int.TryParse(_deviceDetails.Mnc, out mnc);

            return new AdRequestParameters
            {
                Id = id,
                AndroidId = _clientDetails.Platform == Nokia.Music.Types.Platform.Android ? id : null,
                Idfa = _clientDetails.Platform == Nokia.Music.Types.Platform.iOS ? id : null,
                Wuid = _clientDetails.Platform == Nokia.Music.Types.Platform.WindowsPhone8 ? id : null,
                Waid = _clientDetails.Platform == Nokia.Music.Types.Platform.WindowsPhone8 ? id : null,
                AdType = adType,
                Height = adType == AdType.Overlay ? OverlayHeight : BannerHeight,
                Width = adType == AdType.Overlay ? OverlayWidth : BannerWidth,
                Count = numberOfAdsToRequest,
                Platform = _clientDetails.Platform,
                Trigger = trigger,
                Mcc = validMcc ? mcc as int? : null,
                Mnc = validMnc ? mnc as int? : null,
                Manufacturer = _deviceDetails.ManufacturerName,
                Model = _deviceDetails.ModelName,
                Latitude = _deviceLocation.Current != null ? _deviceLocation.Current.Latitude : 0,
                Longitude = _deviceLocation.Current != null ? _deviceLocation.Current.Longitude : 0,
                MixId = mixId
            };
        }

        private bool CheckAdvertForError(Response<List<Ad>> result)
        {
            // True means failure: a null response, a null result or Succeeded being false all
            // count as an error.
            return result == null || result.Result == null || !result.Succeeded;
        }

    }
}

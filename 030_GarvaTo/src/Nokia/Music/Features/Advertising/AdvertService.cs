/*
 * Fetches adverts of a requested type and hands them out one per call. GetAdvertAsync first runs
 * UpdateAdvertAsync, which holds a one-permit semaphore and moves the account to the anonymous
 * state. It then builds request parameters from device details and platform, calls the API client,
 * and appends matching ads to a shared list guarded by _lock. After that, GetAdvertAsync removes
 * and returns the oldest queued advert of that type, which may come from an earlier fetch, or
 * null.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Nokia.Music.Features.Account;
using Nokia.Music.Features.ClientSpecific;
using Nokia.Music.Private.Types.Advertising;
using Nokia.Music.Types;

namespace Nokia.Music.Features.Advertising
{
    using Platform = Nokia.Music.Types.Platform; // not the Nokia.Music.Features.Platform namespace
    [SuppressMessage(
        "Microsoft.Maintainability",
        "CA1506:AvoidExcessiveClassCoupling",
        Justification = "Design is about to change. Current implementation is simple to get things working."
        )]
    public class AdvertService : IAdvertService
    {
        // The size of the several standard ad sizes
        private const int BannerHeight = 50;
        /// <summary>
        /// Overlay requests ask for 600x500 and every other type for 480x50.
        /// </summary>
        private const int OverlayHeight = 500;
        private const int BannerWidth = 480;
        private const int OverlayWidth = 600;
        private readonly IMusicClient _apiClient;
        private readonly IDeviceDetails _deviceDetails;
        private readonly IAccount _account;
        /// <summary>
        /// With one permit, only one account-change-plus-fetch runs at a time and later callers
        /// wait their turn.
        /// </summary>
        private readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1); // For use with fetching ads
        private readonly object _lock = new object(); // For accessing _adverts
        /// <summary>
        /// Holds fetched adverts not yet handed out and is only touched inside lock(_lock).
        /// </summary>
        private readonly System.Collections.Generic.List<IAdvert> _adverts;
        private readonly Platform _platform;

        public AdvertService(
            IMusicClient apiClient,
            IDeviceDetails deviceDetails,
            IAccount account,
            Platform platform)
        {
            this._apiClient = apiClient;
            this._deviceDetails = deviceDetails;
            this._account = account;
            this._platform = platform;
            this._adverts = new System.Collections.Generic.List<IAdvert>();
        }

        public async Task<IAdvert> GetAdvertAsync(AdType type, AdTriggerType trigger)
        {
            await this.UpdateAdvertAsync(type, trigger).ConfigureAwait(false);

            IAdvert advert;

            lock (this._lock)
            {
                // With no advert of this type, FirstOrDefault gives null and IndexOf returns -1,
                // since FromAd never yields null entries, so nothing is removed and null is
                // returned.
                advert = this._adverts.FirstOrDefault(x => x.Type == type);

                var indexToRemove = this._adverts.IndexOf(advert);

                if (this._adverts != null && indexToRemove != -1)
                {
                    this._adverts.RemoveAt(indexToRemove);
                }
            }

            return advert;
        }

        private async Task UpdateAdvertAsync(AdType type, AdTriggerType trigger)
        {
            // The finally releases the permit even if the account step, parameter building or API
            // call throws, so later fetches are not blocked.
            try
            {
                // require anonymous
                await this._semaphore.WaitAsync();
                // The account is moved to the anonymous state before every request; adverts are
                // only requested when the resulting status is Ok, otherwise nothing is
                // added.
                var authResult = await this._account.ToStateAsync(AccountStateRequirement.Anonymous);

                // Without an Ok status no request is made, and GetAdvertAsync can only serve
                // adverts already queued.
                if (authResult.Status == AuthStatus.Ok)
                {
                    var parameters = await this.GetParametersAsync(type, trigger).ConfigureAwait(false);
                    var response = await this._apiClient.GetAdsAsync(parameters).ConfigureAwait(false);

                    // True means a null response, a null list or an unsuccessful call, and then
                    // nothing is queued.
                    if (!this.CheckAdvertForError(response))
                    {
                        lock (this._lock)
                        {
                            if (this._adverts != null)
                            {
                                // Ads of other types in the response are dropped.
                                this._adverts.AddRange(
                                    response.Result
                                        .Where(x => x.Type == type)
                                        .Select(Advert.FromAd));
                            }
                        }
                    }
                }
            }
            finally
            {
                this._semaphore.Release();
            }
        }
        /// <summary>
        /// UpdateAdvertAsync never passes a count, so one ad is requested per fetch.
        /// </summary>
        private async Task<AdRequestParameters> GetParametersAsync(
            AdType adType,
            AdTriggerType trigger,
            int numberOfAdsToRequest = 1)
        {
            // The advertising id always goes in Id and also in at most one platform field. For
            // example, on Ios Idfa holds it while AndroidId, Wuid and Waid stay null.
            var advertisingId = await _deviceDetails.GetAdvertisingId();
            int mcc;
            // A missing or non-numeric Mcc or Mnc is sent as null rather than 0.
            bool hasMcc = int.TryParse(_deviceDetails.Mcc, out mcc);
            int mnc;
            bool hasMnc = int.TryParse(_deviceDetails.Mnc, out mnc);

            var parameters = new AdRequestParameters
            {
                Id = advertisingId,
                AndroidId = this._platform == Platform.Android ? advertisingId : null,
                Idfa = this._platform == Platform.Ios ? advertisingId : null,
                Wuid = this._platform == Platform.Wow ? advertisingId : null,
                Waid = this._platform == Platform.Windows81 ? advertisingId : null,
                AdType = adType,
                Height = adType == AdType.Overlay ? OverlayHeight : BannerHeight,
                Width = adType == AdType.Overlay ? OverlayWidth : BannerWidth,
                Count = numberOfAdsToRequest,
                Platform = this._platform,
                Trigger = trigger,
                Mcc = hasMcc ? mcc : (int?)null,
                Mnc = hasMnc ? mnc : (int?)null,
                Manufacturer = this._deviceDetails.ManufacturerName,
                Model = this._deviceDetails.ModelName
            };

            return parameters;
        }

        private bool CheckAdvertForError(Response<System.Collections.Generic.List<Ad>> result)
        {
            return result == null || result.Result == null || !result.Succeeded;
        }
    }
}

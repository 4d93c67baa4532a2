namespace GarvaTo.Features
{
    using System;
    using System.Threading.Tasks;
    using GarvaTo.Features.Advertising;
    using GarvaTo.Features.Utilities.Logging;
    using Nokia.Music.Private.Types.Advertising;
    using Nokia.Music;

    /// <summary>
    /// Implements visual ad requesting.
    /// </summary>
    public class GarvaToVisualAdRequester : IVisualAdRequester
    {
        private readonly IAdvertService _adService;
        private readonly IDispatcher _dispatcher;
        private readonly IMusicClient _apiClient;

        /// <summary>
        /// Gets a value indicating whether this instance is busy.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is busy; otherwise, <c>false</c>.
        /// </value>
        public bool IsBusy { get; private set; }

        /// <summary>
        /// Initialises a new instance of the <see cref="GarvaToVisualAdRequester"/> class.
        /// </summary>
        public GarvaToVisualAdRequester(IAdvertService adService, IDispatcher dispatcher, IMusicClient apiClient)
        {
            _adService = adService;
            _dispatcher = dispatcher;
            _apiClient = apiClient;
        }

        /// <summary>
        /// Gets the next ad using the locked station for the mix.
        /// </summary>
        /// <param name="adType">The type of the ad</param>
        /// <param name="trigger">The trigger which causes this ad to be shown</param>
        /// <param name="mixId">ID requested on play event.</param>
        /// <returns>Ad URI</returns>
        public async Task<IAdvert> GetNextAd(AdType adType, AdTriggerType trigger, string mixId)
        {
            // A call made while an earlier one is still awaiting the service returns null rather
            // than a second ad. The flag is a plain bool, so two threads checking at the same
            // moment can both pass.
            if (IsBusy)
            {
                Logger.Warning(this, "GetNextAd: Skipping this as I'm already busy");
                return null;
            }
            else
            {
                IsBusy = true;

                // The trigger passed in is not forwarded; the service always receives
                // AdTriggerType.None.
                IAdvert ad;
                try
                {
                    ad = await _adService.GetAdvertAsync(adType, AdTriggerType.None, mixId).ConfigureAwait(false);
                }
                catch
                {
                    IsBusy = false;
                    throw;
                }

                if (ad != null)
                {
                    // Impression tracking is handed to the dispatcher and not awaited, so the ad
                    // is returned without waiting for any tracker to respond. The boolean result
                    // of the tracking task is never read.
                    _dispatcher.ToBackground(() => this.ExecuteTrackingEventsAsync(ad));
                    if (ad.ContentUri != null && !string.IsNullOrEmpty(ad.ContentUri.AbsolutePath))
                    {
                        Logger.Info(this, "Retrieved {0} ad. Content is {1}", Enum.GetName(typeof(AdType), adType), ad.ContentUri);
                    }
                }

                // Only reached when the service call returns normally. If GetAdvertAsync throws,
                // IsBusy is cleared before the exception is rethrown.
                IsBusy = false;

                return ad;
            }
        }

        /// <summary>
        /// Returns true only when there is at least one tracker and every one is non-blank and
        /// reports success. A null ad, a null list or an empty list gives false.
        /// </summary>
        private async Task<bool> ExecuteTrackingEventsAsync(IAdvert ad)
        {
            if (ad == null || ad.ImpressionTrackers == null || ad.ImpressionTrackers.Count == 0)
            {
                return false;
            }

            bool allTrackersReached = true;

            foreach (Uri trackingUri in ad.ImpressionTrackers)
            {
                // A blank entry marks the whole result as failed but does not stop the remaining
                // trackers from being called.
                if (trackingUri == null || string.IsNullOrWhiteSpace(trackingUri.ToString()))
                {
                    allTrackersReached = false;
                    continue;
                }

                TrackingEventRequestHandler trackingEventRequestHandler = new TrackingEventRequestHandler();
                trackingEventRequestHandler.SetTrackingUri(trackingUri);
                // Trackers are called one after another, each awaited before the next starts.
                TrackingEventRequestHandler trackingEventRequestHandlerWithResponse = await _apiClient.ExecuteCustomAsync(trackingEventRequestHandler);
                if (!trackingEventRequestHandlerWithResponse.Response.Succeeded)
                {
                    Logger.Info(this, "Failed to reach ad tracker: {0}", trackingUri.ToString());
                    allTrackersReached = false;
                }
            }

            return allTrackersReached;
        }
    }
}

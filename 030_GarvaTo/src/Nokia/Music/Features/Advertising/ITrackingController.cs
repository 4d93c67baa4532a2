/*
 * Ad tracking contract: it holds the tracking items, learns the play position through a registered
 * callback, and takes player state changes for an advert. It also fires or resets companion-ad
 * tracking events.
 */
namespace Nokia.Music.Features.Advertising
{
    using Nokia.Music.Features.Player;
    using Nokia.Music.Private.Types.Advertising.Vast;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public interface ITrackingController
    {
        List<TrackingItem> TrackingEvents { get; }

        /// <summary>
        /// The registered delegate is the source of the current play position, as a double.
        /// </summary>
        void RegisterPlayPostionMethod(Func<double> trackingMethod);

        Task SetCurrentPlayState(PlayerState playerState, IPlayerDetailsBase playerDetailsAdvert);

        Task ExecuteCompanionAdTrackingEventsAsync(TrackingEventType eventType, TrackingEvent[] trackingEvents);

        void ResetCompanionAdTrackingState();
    }
}

/*
 * Contract for advert tracking: registering a play-position source, reporting player state
 * changes, and sending companion ad tracking events until reset.
 */
using System;

namespace GarvaTo.Features.Advertising
{
    using GarvaTo.Features.Player;
    using Nokia.Music.Private.Types.Advertising.Vast;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public interface ITrackingController
    {
        List<TrackingItem> TrackingEvents { get; }

        /// <summary>
        /// The supplied function gives the current play position.
        /// </summary>
        void RegisterPlayPostionMethod(Func<double> trackingMethod);

        Task SetCurrentPlayState(PlayerState playerState, IPlayerDetails playerDetailsAdvert);

        Task ExecuteCompanionAdTrackingEventsAsync(TrackingEventType eventType, TrackingEvent[] trackingEvents);

        void ResetCompanionAdTrackingState();
    }
}

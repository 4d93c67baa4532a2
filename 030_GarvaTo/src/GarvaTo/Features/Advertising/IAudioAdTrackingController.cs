/*
 * Declares the inputs for audio-advert tracking: play-state changes with the advert's player
 * details, a play-position callback, and companion-ad tracking events that can be run or reset.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using GarvaTo.Features.Player;
using Nokia.Music.Private.Types.Advertising.Vast;

namespace GarvaTo.Features.Advertising
{
    public interface IAudioAdTrackingController
    {
        List<TrackingItem> TrackingEvents { get; }

        /// <summary>
        /// The position is supplied as a Func&lt;double&gt;, so the current value is read by
        /// calling it.
        /// </summary>
        void RegisterPlayPostionMethod( System.Func<double> trackingMethod );

        Task SetCurrentPlayState( PlayerState playerState, IPlayerDetails playerDetailsAdvert );

        Task ExecuteCompanionAdTrackingEventsAsync( TrackingEventType eventType, TrackingEvent[] trackingEvents );

        void ResetCompanionAdTrackingState();
    }
}

using System;
using Nokia.Music.Private.Types.Advertising.Vast;

namespace GarvaTo.Features.Advertising
{
    /// <summary>
    /// Works out when a video-ad tracking URL should fire, in milliseconds from the start of the
    /// ad.
    /// </summary>
    public class TrackingItem
    {
        /// <summary>
        /// For a 30 s ad: first quartile 7500, midpoint 15000, third quartile 22500, complete
        /// 29500.
        /// </summary>
        public TrackingItem(TimeSpan trackDuration, TrackingEvent trackingEvent)
        {
            Event = trackingEvent.Event;
            Uri = trackingEvent.Url;

            //Trigger destinations are calculated in milliseconds from the point at which the ad starts to play
            //Those without must be called immediately...
            switch (Event)
            {
                case TrackingEventType.Start:
                    //0 %
                    TriggerInterval = 0;
                    break;

                case TrackingEventType.Midpoint:
                    //0 + 50% 
                    TriggerInterval = trackDuration.TotalMilliseconds / 2;
                    break;

                case TrackingEventType.FirstQuartile:
                    //0 + 25% 
                    TriggerInterval = trackDuration.TotalMilliseconds / 4;
                    break;

                case TrackingEventType.ThirdQuartile:
                    //0 + 75% 
                    TriggerInterval = trackDuration.TotalMilliseconds / 4 * 3;
                    break;

                case TrackingEventType.Complete:
                    //At end 
                    TriggerInterval = trackDuration.TotalMilliseconds - 500;
                    break;

                case TrackingEventType.Progress:
                case TrackingEventType.Mute:
                case TrackingEventType.Unmute:
                case TrackingEventType.Pause:
                case TrackingEventType.Resume:
                case TrackingEventType.Rewind:
                case TrackingEventType.FullscreenStart:
                case TrackingEventType.FullscreenEnd:
                case TrackingEventType.ExpandStart:
                case TrackingEventType.ExpandEnd:
                    // Progress: Tracking relates to a specific time - not classed as analytics for radio at this time
                    // Tracking: Not analytics for radio at this time
                    TriggerInterval = 0;
                    break;
                case TrackingEventType.Error:
                    //Error: non ad choice
                    break;
                default:
                    // Any event type not listed here makes construction fail, so new types must be
                    // added to this switch.
                    throw new ArgumentOutOfRangeException("event");
            }
        }

        public TrackingEventType Event { get; private set; }
        public double TriggerInterval { get; private set; }
        public Uri Uri { get; private set; }
    }
}

using System;
using Nokia.Music.Private.Types.Advertising.Vast;

namespace Nokia.Music.Features.Advertising
{
    /// <summary>
    /// An advert tracking event with the play position (in milliseconds from the advert's start)
    /// at which its URI is called.
    /// </summary>
    public class TrackingItem
    {
        public TrackingItem(TimeSpan trackDuration, TrackingEvent trackingEvent)
        {
            this.Event = trackingEvent.Event;
            this.Uri = trackingEvent.Url;

            double duration = trackDuration.TotalMilliseconds;
            switch (this.Event)
            {
                case TrackingEventType.FirstQuartile:
                    this.TriggerInterval = duration / 4;
                    break;
                case TrackingEventType.Midpoint:
                    this.TriggerInterval = duration / 2;
                    break;
                case TrackingEventType.ThirdQuartile:
                    this.TriggerInterval = duration / 4 * 3;
                    break;
                case TrackingEventType.Complete:
                    // Half a second before the end, so the poll catches it before playback stops.
                    this.TriggerInterval = duration - 500;
                    break;
                default:
                    // Start and the events that are not tied to a position fire at once.
                    this.TriggerInterval = 0;
                    break;
            }
        }

        public TrackingEventType Event { get; private set; }

        public double TriggerInterval { get; private set; }

        public Uri Uri { get; private set; }
    }
}

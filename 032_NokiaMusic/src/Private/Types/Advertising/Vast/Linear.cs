/*
 * Parses the linear part of a VAST creative from JSON and hands media files, tracking events and
 * click targets to their own parsers.
 */
using Newtonsoft.Json.Linq;
using System;

namespace Nokia.Music.Private.Types.Advertising.Vast
{
    public class Linear
    {
        internal Linear(TrackingEvent[] trackingEvents)
        {
            this.TrackingEvents = trackingEvents;
        }

        private Linear() { }

        public TimeSpan Duration { get; private set; }

        public MediaFile[] MediaFiles { get; private set; }

        public TrackingEvent[] TrackingEvents { get; private set; }

        public VideoClicks VideoClicks { get;private set; }

        public static Linear FromJToken(JToken linear)
        {
            // A missing node gives null, while a present node with missing media or tracking
            // arrays gives empty arrays for those properties.
            if (linear == null) return null;

            return new Linear 
            {
                MediaFiles = MediaFile.FromJArray(linear.Value<JArray>("mediafiles")),
                TrackingEvents = TrackingEvent.FromJArray(linear.Value<JArray>("trackingevents")),
                VideoClicks = Vast.VideoClicks.FromJToken(linear.Value<JToken>("videoclicks"))
            };
        }
    }
}

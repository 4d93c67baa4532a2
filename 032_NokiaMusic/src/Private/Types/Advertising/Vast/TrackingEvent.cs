namespace Nokia.Music.Private.Types.Advertising.Vast
{
    using System;
    using System.Linq;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// Represents a valid VAST Tracking event.
    /// </summary>
    public class TrackingEvent
    {
        /// <summary>
        /// Gets the event that this tracking events refers to
        /// </summary>
        public TrackingEventType Event { get; private set; }

        /// <summary>
        /// Gets the url of this tracking event
        /// </summary>
        public Uri Url { get; private set; }
        
        /// <summary>
        /// Creates a tracking event array from JSON
        /// </summary>
        /// <param name="trackingEvents">The JSON array of tracking events</param>
        /// <returns>An array of tracking events</returns>
        public static TrackingEvent[] FromJArray(JArray trackingEvents)
        {
            // A null array yields an empty array rather than null, so callers can enumerate the
            // result without a null check.
            if (trackingEvents != null)
            {
                // Each element goes through FromJToken, so one unknown event name or a
                // non-absolute url makes the whole array fail to parse.
                return trackingEvents.Select(FromJToken).ToArray();
            }

            return new TrackingEvent[0];
        }
        
        /// <summary>
        /// Creates a tracking event from JSON
        /// </summary>
        /// <param name="trackingEvent">The JSON tracking event</param>
        /// <returns>A tracking event, or null</returns>
        public static TrackingEvent FromJToken(JToken trackingEvent)
        {
            // A null token gives null instead of an exception, so a null element in the array
            // becomes a null entry in the result.
            if (trackingEvent != null)
            {
                return new TrackingEvent
                {
                    Event = CreateTrackingEventTypeFromString(trackingEvent.Value<string>("event")),
                    Url = new Uri(trackingEvent.Value<string>("value"), UriKind.Absolute)
                };
            }
            return null;
        }

        /// <summary>
        /// Returns the correct TrackingEventType from the provided string
        /// </summary>
        /// <param name="eventType">The event type as a string</param>
        /// <returns>The matching TrackingEventType</returns>
        private static TrackingEventType CreateTrackingEventTypeFromString(string eventType)
        {
            // Matching is case-sensitive and uses the VAST event names exactly as they appear in
            // the JSON, for example "firstQuartile" and not "firstquartile".
            switch (eventType)
            {
                case "creativeView":
                    return TrackingEventType.CreativeView;
                case "start":
                    return TrackingEventType.Start;
                case "midpoint":
                    return TrackingEventType.Midpoint;
                case "firstQuartile":
                    return TrackingEventType.FirstQuartile;
                case "thirdQuartile":
                    return TrackingEventType.ThirdQuartile;
                case "complete":
                    return TrackingEventType.Complete;
                case "mute":
                    return TrackingEventType.Mute;
                case "unmute":
                    return TrackingEventType.Unmute;
                case "pause":
                    return TrackingEventType.Pause;
                case "rewind":
                    return TrackingEventType.Rewind;
                case "resume":
                    return TrackingEventType.Resume;
                case "fullscreen":
                    return TrackingEventType.Fullscreen;
                case "expand":
                    return TrackingEventType.Expand;
                case "collapse":
                    return TrackingEventType.Collapse;
                case "acceptInvitation":
                    return TrackingEventType.AcceptInvitation;
                case "close":
                    return TrackingEventType.Close;
                default:
                    // Unknown names throw rather than falling back to a default, so every event in
                    // the JSON must be one of the names listed above.
                    throw new IndexOutOfRangeException("Trying to parse invalid tracking event type");
            }
        }
    }
}

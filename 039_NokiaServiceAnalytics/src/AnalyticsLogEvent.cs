namespace Nokia.Service.Analytics
{
    using System.Collections.Generic;
    using Nokia.Service.Analytics;

    /// <summary>
    /// Analytics log event implementation
    /// </summary>
    public class AnalyticsLogEvent : IAnalyticsLogEvent
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AnalyticsLogEvent" /> class.
        /// </summary>
        public AnalyticsLogEvent()
        {
            // CustomProperties has a private setter, so callers always add to this dictionary and
            // never replace it.
            CustomProperties = new Dictionary<string, string>();
            // ActivityEvent is the default type; LogLevel defaults to None, the enum's zero value.
            Type = EventTypes.ActivityEvent;
        }

        /// <summary>
        /// Custom properties for the analytics log event
        /// </summary>
        public Dictionary<string, string> CustomProperties { get; private set; }

        /// <summary>
        /// Name of the event
        /// </summary>
        public string EventName { get; set; }

        /// <summary>
        /// Log level
        /// </summary>
        public LogLevel LogLevel { get; set; }

        /// <summary>
        /// Type of the event
        /// </summary>
        public EventTypes Type { get; set; }

        /// <summary>
        /// View / screen name
        /// </summary>
        public string ViewName { get; set; }
    }
}

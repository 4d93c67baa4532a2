namespace Nokia.Service.Analytics
{
    using System.Collections.Generic;

    /// <summary>
    /// Analytics log event definition
    /// </summary>
    public interface IAnalyticsLogEvent
    {
        /// <summary>
        /// Gets the custom properties.
        /// </summary>
        Dictionary<string, string> CustomProperties { get; }

        /// <summary>
        /// Gets the name of the event.
        /// </summary>
        string EventName { get; }

        /// <summary>
        /// Gets the log level.
        /// </summary>
        LogLevel LogLevel { get; }

        /// <summary>
        /// Gets the type.
        /// </summary>
        EventTypes Type { get; }

        /// <summary>
        /// Gets the name of the view (page).
        /// </summary>
        string ViewName { get; }
    }
}

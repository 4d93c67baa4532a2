namespace Nokia.Service.Analytics
{
    using System;

    /// <summary>
    /// Responsible for collecting analytics events
    /// </summary>
    public interface IAnalyticsCollector
    {  
        /// <summary>
        /// Returns true if the Analytics engine has been initialised.
        /// </summary>
        bool IsInitialised { get; }

        /// <summary>
        /// Gets or sets a value indicating whether event logging is enabled.
        /// </summary>
        /// <value>
        ///   <c>true</c> if event logging is enabled; otherwise, <c>false</c>.
        /// </value>
        bool LoggingEnabled { get; set; }

        /// <summary>
        /// Gets or sets the recording level.
        /// LogLevel.Primary (Primary feature logging) AND/OR LogLevel.Secondary (All other logging) or LogLevel.None to turn off logging.
        /// </summary>
        LogLevel RecordingLevel { get; set; }

        /// <summary>
        /// Initialises the analytics and application settings.
        /// </summary>
        /// <exception cref="System.InvalidOperationException">When the AnalyticsCollector is already initialised</exception>
        /// <remarks>This method is to be called from the Application's Launching event.</remarks>
        void Initialise();

        /// <summary>
        /// Log an analytics event to record GUI interactions.
        /// </summary>
        /// <param name="analyticsLogEvent">The analytics log event.</param>
        void LogEvent(IAnalyticsLogEvent analyticsLogEvent);

        /// <summary>
        /// Logs the navigation event.
        /// </summary>
        /// <param name="navigationUri">The navigation URI.</param>
        /// <param name="src">The src.</param>
        void LogNavigationEvent(Uri navigationUri, string src);

        /// <summary>
        /// Logs a single analytics event for an application-lifetime to record GUI interactions
        /// This method will perform logging only when application is started initially or tombstoned
        /// Example: This method must be used every time the application resumes from tombstoning (runtime change) and not
        /// application launch (cold start). This way will assist with reducing amending of any moved events to whichever place the application resumes from
        /// </summary>
        /// <param name="analyticsLogEvent">The analytics log event.</param>
        void LogSingleApplicationLifetimeEvent(IAnalyticsLogEvent analyticsLogEvent);
    }
}

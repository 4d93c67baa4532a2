namespace Nokia.Service.Analytics
{
    /// <summary>
    /// Analytics engine definition
    /// </summary>
    public interface IAnalyticsEngine
    {
        /// <summary>
        /// Gets or sets a value indicating whether event logging is enabled.
        /// </summary>
        /// <value>
        ///   <c>true</c> if event logging is enabled; otherwise, <c>false</c>.
        /// </value>
        bool LoggingEnabled { get; set; }

        /// <summary>
        /// Activates the specified screen.
        /// </summary>
        /// <param name="screenName">Name of the screen.</param>
        /// <param name="wasTombstoned"> if set to <c>true</c> [was tombstoned]. </param>
        void Activate(string screenName, bool wasTombstoned);

        /// <summary>
        /// Closes the specified screen name.
        /// </summary>
        /// <param name="screenName">Name of the screen.</param>
        void Close(string screenName);

        /// <summary>
        /// Deactivates the specified screen name.
        /// </summary>
        /// <param name="screenName">Name of the screen.</param>
        void Deactivate(string screenName);

        /// <summary>
        /// Launches the specified screen name.
        /// </summary>
        /// <param name="screenName">Name of the screen.</param>
        void Launch(string screenName);

        /// <summary>
        /// Logs an event.
        /// </summary>
        /// <param name="analyticsLogEvent">The analytics log event.</param>
        void LogEvent(IAnalyticsLogEvent analyticsLogEvent);
    }
}

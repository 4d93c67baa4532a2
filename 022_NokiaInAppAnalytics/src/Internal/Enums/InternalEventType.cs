namespace Nokia.InAppAnalytics.Internal.Enums
{
    /// <summary>
    /// Types of events we send right now.
    /// </summary>
    internal enum InternalEventType
    {
        /// <summary>
        /// Members are compared by their numbers, so the gaps and the order matter. Everything
        /// below 8 (SessionStartEvent) sorts before a session start.
        /// </summary>
        ErrorEvent = 2,
        ActivityEvent = 3,

        // all lifecycle / library emitted events compare less than our Session Start
        SessionStartEvent = 8,

        // Library emitted events
        SessionStopEvent = 9,
        SystemEventEvent = 10,

        // This is for when a proper PRIMARY duration event arrives; we SHOULD use Application consent flag here on!
        PrimaryDataEvent = 11
    }
}

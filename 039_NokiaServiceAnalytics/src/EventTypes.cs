namespace Nokia.Service.Analytics
{
    /// <summary>
    /// Event types for analytics events
    /// </summary>
    public enum EventTypes
    {
        /// <summary>
        /// Activity event, normal gui activity to track
        /// </summary>
        ActivityEvent = 3,

        /// <summary>
        /// Error event
        /// </summary>
        ErrorEvent = 2,

        /// <summary>
        /// Primary / feature event
        /// </summary>
        PrimaryDataEvent = 11,
    }
}

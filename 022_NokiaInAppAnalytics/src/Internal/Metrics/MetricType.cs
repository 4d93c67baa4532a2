namespace Nokia.InAppAnalytics.Internal.Metrics
{
    /// <summary>
    /// Types of metrics that we will keep track of
    /// </summary>
    internal enum MetricType
    {
        /// <summary>
        /// Values are implicit, from 0 for IntakeError up to 8 for None. Inserting or reordering
        /// members renumbers every member after the change.
        /// </summary>
        IntakeError,
        ConfigurationError,
        DataTruncation,
        CacheOverflow,
        CacheWrite,
        CachePurge,
        QueuePurge,
        Error,
        None
    }
}

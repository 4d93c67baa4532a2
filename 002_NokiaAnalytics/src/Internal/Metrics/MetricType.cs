namespace Nokia.Analytics.Internal.Metrics
{
    /// <summary>
    /// Types of metrics
    /// </summary>
    internal enum MetricType
    {
        /// <summary>
        /// Metric corresponding to discarded OTA config
        /// </summary>
        IntakeError,

        /// <summary>
        /// Metric countering the number of communication failures to the configuration service
        /// </summary>
        ConfigurationError,

        /// <summary>
        /// Metric recording that one or more event bundles (maintained as files) have been discarded
        /// </summary>
        DataTruncation,

        /// <summary>
        /// Metric resulting from discarding Analytics files, bundles, or queues to free space
        /// </summary>
        CacheOverflow,

        /// <summary>
        /// Metric indicating that data has been written to file successfully
        /// </summary>
        CacheWrite,

        /// <summary>
        /// Metric indicating that data has been successfully purged (popped off stack and read clients / expunged)
        /// </summary>
        CachePurge,

        /// <summary>
        /// Metric indicating that data has been discarded from the work queue as it has reached the maximum amount
        /// </summary>
        QueuePurge,

        /// <summary>
        /// Indicates data migration has been performed
        /// </summary>
        AnalyticsUpgrade,
        
        /// <summary>
        /// Metric indicating a runtime error
        /// </summary>
        Error,

        /// <summary>
        /// No metric
        /// </summary>
        None
    }
}

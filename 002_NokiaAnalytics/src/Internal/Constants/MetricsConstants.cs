using System;

namespace Nokia.Analytics.Internal.Constants
{
    /// <summary>
    /// Rules for Metric propagation
    /// </summary>
    internal static class MetricsConstants
    {
        /// <summary>
        /// Metrics are recorded through the same pipeline as app data, as a separate Middleware
        /// client with its own key and version.
        /// </summary>
        internal const ClientType MetricsClientType = ClientType.Middleware;
        internal const String MetricsName = "InternalAnalyticsMetrics";
        internal const String MetricsBootstrapName = "AnalyticsMetricsBootstrap";
        /// <summary>
        /// At most 20 metrics are kept in memory.
        /// </summary>
        internal const int MaxInMemoryMetrics = 20;

        #region Properties, public
        
        /// <summary>
        /// Metrics are supplied as a client.
        /// </summary>
        internal const String MetricsClientKey = "<METRICS_CLIENT_KEY>";
        internal const String MetricsVersion = "1.0";

        /// <summary>
        /// All AAC properties and values
        /// </summary>
        internal const String MetricsPrefix = "aac.metrics.";

        /// <summary>
        /// The double dot ("metrics..timestamp") is part of the key name itself. Editing it would
        /// change the emitted property name.
        /// </summary>
        internal const String MetricsTimestampProperty = "aac.metrics..timestamp.utc";
        
        /// <summary>
        /// Collection of metric properties relating to API-Configuration Service communication
        /// </summary>
        internal const String MetricsCategoryCommunication = "aac.metrics.communication";
        
        /// <summary>
        /// Collection of metric properties relating to application data upgrade
        /// </summary>
        internal const String MetricsCategoryDataManagement = "aac.metrics.data.management";
        
        /// <summary>
        /// Collection of metric properties relating to application errors
        /// </summary>
        internal const String MetricsCategoryError = "aac.metrics.error";
        /// <summary>
        /// Any category added here must begin with MetricsPrefix.
        /// </summary>
        internal const String MetricsCategoryDomain = "aac.metrics.domain";
        
        /// <summary>
        /// AnalyticsMetric reports zero or more configuration errors
        /// </summary>
        internal const String MetricsCommunicationIntakeError = "aac.metrics.communication.intake.error";

        /// <summary>
        /// AnalyticsMetric reports a connection to the backend server cannot be established
        /// </summary>
        internal const String MetricsCommunicationOtaConfigError = "aac.metrics.communication.ota_config.error";

        /// <summary>
        /// AnalyticsMetric reports data event custom paramter truncation
        /// </summary>
        internal const String MetricsDataManagementTruncation = "aac.metrics.data.management.truncation";

        /// <summary>
        /// AnalyticsMetric reports successful data cache writes
        /// </summary>
        internal const String MetricsDataManagementCahceWrite = "aac.metrics.data.management.cache.write";

        /// <summary>
        /// AnalyticsMetric reports successful data cache purges
        /// </summary>
        internal const String MetricsDataManagementCachePurge = "aac.metrics.data.management.cache.purge";

        /// <summary>
        /// AnalyticsMetric reports data cache overflow reached a max file count
        /// </summary>
        internal const String MetricsDataManagementCacheOverflow = "aac.metrics.data.management.cache.overflow";

        /// <summary>
        /// AnalyticsMetric reports data queue overflow reached a max number of file in queue OR max number of file bundles in the queue
        /// </summary>
        internal const String MetricsDataManagementQueuePurge = "aac.metrics.data.management.queue.purge";

        /// <summary>
        /// Data migration has been performed
        /// </summary>
        internal const String MetricsDomainDataUpgrade = "aac.metrics.analytics.upgrade";
        /// <summary>
        /// Property names attached to metric events. Since they are sent as data, renaming one
        /// changes what the receiving side sees.
        /// </summary>
        internal const String MetricsDomainVersionProperty = "aac.metrics.domain.version";
        internal const String MetricsDomainKeyProperty = "aac.metrics.domain.key";
        internal const String MetricsDomainTypeProperty = "aac.metrics.domain.type";
        internal const String MetricsDomainNameProperty = "aac.metrics.domain.name";
        internal const String MetricsExceptionTypeProperty = "aac.metrics.exception.type";
        internal const String MetricsExceptionMessageProperty = "aac.metrics.exception.message";
        internal const String MetricsExceptionStackProperty = "aac.metrics.exception.stack";
        internal const String MetricsFailureReasonProperty = "aac.metrics.failure.reason";
        internal const String MetricsFailureReasonIsUnknown = "aac.metrics.failure.reason.unknown";
        internal const String MetricsReportedEventsProperty = "aac.metrics.count.events";
        internal const String MetricsReportedEventCustomParameterCountProperty = "aac.metrics.count.customparameters";
        internal const String MetricsPropertyNameProperty = "aac.metrics.property.name";
        /// <summary>
        /// Identifiers are spelled "Preivous" here. Their string values spell "previous" correctly.
        /// </summary>
        internal const String MetricsPropertyAppPreivousVersion = "aac.metrics.domain.version.previous";
        internal const String MetricsPropertyNacPreivousVersion = "aac.metrics.analytics.version.previous";
        internal const String MetricsDeletedFilesProperty = "aac.metrics.count.deleted.files";

        #endregion
    }
}

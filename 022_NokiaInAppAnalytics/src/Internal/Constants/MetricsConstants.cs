using System;
using System.Linq;
using Nokia.InAppAnalytics.Internal.Utilities;

namespace Nokia.InAppAnalytics.Internal.Constants
{
    /// <summary>
    /// String dictionary table for analytics metric logging.  Based on Confluence document from DMAT
    /// </summary>
    internal static class MetricsConstants
    {
        /// <summary>
        /// Metrics property - CLIENT TYPE
        /// </summary>
        public const ClientType MetricsClientType = ClientType.Middleware;

        /// <summary>
        /// Metrics property - CLIENT NAME
        /// </summary>
        public const string MetricsName = @"InternalAnalyticsMetrics";

        /// <summary>
        /// Metrics property - BOOTSTRAP NAME
        /// </summary>
        public const string MetricsBootstrapName = @"AnalyticsMetricsBootstrap";

        /// <summary>
        /// Metrics property - INSTRUMENTATION KEY
        /// </summary>
        public const string MetricsClientKey = @"YOUR_METRICS_CLIENT_KEY";

        /// <summary>
        /// Metrics property - STATIC CLIENT VERSION - If we change our instrumentation key... we should change this version code
        /// </summary>
        public const string MetricsVersion = @"1.0";

        // Metric categories

        public const string MetricsPrefix = @"aac.metrics." /* dot */;
        /// <summary>
        /// Resolves to "aac.metrics..timestamp.utc", with two dots in a row. The string is a
        /// property name, so it must stay exactly as is, character for character.
        /// </summary>
        public const string MetricsTimestampProperty = @"aac.metrics.." /* dot x 2*/ + @"timestamp.utc" /* pause */;
        /// <summary>
        /// Each category is a prefix of the metric names under it; for example,
        /// "aac.metrics.communication" is a prefix of "aac.metrics.communication.intake.error".
        /// Renaming a category without renaming its metric names breaks that prefix relation.
        /// </summary>
        public const string MetricsCategoryCommunication = @"aac.metrics.communication";
        public const string MetricsCategoryDataManagement = @"aac.metrics.data.management";
        public const string MetricsCategoryError = @"aac.metrics.error";

        // Metric Names

        public const string MetricsCommunicationIntakeError = @"aac.metrics.communication.intake.error";
        public const string MetricsCommunicationOtaConfigError = @"aac.metrics.communication.ota_config.error";
        public const string MetricsDataManagementTruncation = @"aac.metrics.data.management.truncation";
        public const string MetricsDataManagementCahceWrite = @"aac.metrics.data.management.cache.write";
        public const string MetricsDataManagementCachePurge = @"aac.metrics.data.management.cache.purge";
        public const string MetricsDataManagementCacheOverflow = @"aac.metrics.data.management.cache.overflow";
        public const string MetricsDataManagementQueuePurge = @"aac.metrics.data.management.queue.purge";

        // Property names

        public const string MetricsDomainVersionProperty = @"aac.metrics.domain.version";
        public const string MetricsDomainKeyProperty = @"aac.metrics.domain.key";
        public const string MetricsDomainTypeProperty = @"aac.metrics.domain.type";
        public const string MetricsDomainNameProperty = @"aac.metrics.domain.name";

        public const string MetricsExceptionTypeProperty = @"aac.metrics.exception.type";
        public const string MetricsExceptionMessageProperty = @"aac.metrics.exception.message";
        public const string MetricsExceptionStackProperty = @"aac.metrics.exception.stack";

        public const string MetricsFailureReasonProperty = @"aac.metrics.failure.reason";
        public const string MetricsFailureReasonIsUnknown = @"aac.metrics.failure.reason.unknown";

        public const string MetricsReportedEventsProperty= "aac.metrics.count.events";
        public const string MetricsReportedEventCustomParameterCountProperty = "aac.metrics.count.customparameters";
        
        public const string MetricsPropertyNameProperty = @"aac.metrics.property.name";
        public const string MetricsDeletedFilesProperty = @"aac.metrics.count.deleted.files";
    }
}

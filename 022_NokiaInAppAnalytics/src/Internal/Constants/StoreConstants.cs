using System.IO.IsolatedStorage;

namespace Nokia.InAppAnalytics.Internal.Constants
{
    /// <summary>
    /// A fixed root directory for all analytics storage that is scoped so that we don't overlap
    /// and share data with other libraries who may use the isolated storage for other
    /// purposes.
    /// </summary>
    internal static class StoreConstants
    {
        /// <summary>
        /// The root directory scope for ALL of analytics isolated storage.
        /// </summary>
        public const string AnalyticsRootDirectory = @"analytics";

        /// <summary>
        /// The sub-directory for our Analytics data bundles
        ///  
        /// NOTE: this was previously "data-cache", renamed to "cache"
        /// </summary>
        public const string AnalyticsDataStoreDirectory = AnalyticsRootDirectory + @"\cache";

        /// <summary>
        /// The sub-directory of our Analytics library's debugging functionality
        /// </summary>
        public const string AnalyticsLoggingDirectory = AnalyticsRootDirectory + @"\debug";

        /// <summary>The sub-directory of the Analytic's library settings.</summary>
        public const string AnalyticsSettingsStoreDirectory = AnalyticsRootDirectory + @"\settings";

        /// <summary>The sub-directory of the Analytic's library metrics data.</summary>
        public const string AnalyticsMetricsStoreDirectory = AnalyticsRootDirectory + @"\metrics";

        /// <summary>The sub-directory of the Analytic's library metrics settings.</summary>
        public const string AnalyticsMetricsSettingsDirectory = AnalyticsMetricsStoreDirectory + @"\settings";

        /// <summary>The sub-directory of the Analytic's library tombstone (per domain property watemrark).</summary>
        public const string AnalyticsTombstoneStoreDirectory = AnalyticsRootDirectory + @"\tombstone-metadata";

        /// <summary>
        /// Match this string pattern when requesting "new DateTime().ToString(<THIS>)"
        /// </summary>
        public const string ANALYTICS_DATA_FILE_TIMESTAMP = "yyyyMMddHHmmssffff";

        /// <summary>
        /// The directories nest with backslashes; for example, AnalyticsMetricsSettingsDirectory is
        /// "analytics\metrics\settings". ANALYTICS_DATA_FILE_TIMESTAMP yields 18 characters
        /// (4+2+2+2+2+2+4) in steps of a ten-thousandth of a second, so names made within the same
        /// step are identical.
        /// </summary>
        public const int ANALYTICS_DATA_FILE_DISCARD_THRESHOLD = 6;
        public const int ANALYTICS_DATA_FILE_NAME_CREATION_RETRIES = 25;
    }
}

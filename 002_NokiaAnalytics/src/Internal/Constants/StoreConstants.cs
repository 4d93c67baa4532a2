namespace Nokia.Analytics.Internal.Constants
{
    /// <summary>
    /// Paths in local storage, all relative to AnalyticsRootDirectory.
    /// </summary>
    internal static class StoreConstants
    {
        /// <summary>
	    /// Directory for Analytics data
	    /// </summary>
        internal const string AnalyticsRootDirectory = "analytics";

        #region analytics directories

        /// <summary>
	    /// Storage location for intermediate processing dirs
	    /// </summary>
        internal const string AnalyticsDataStoreDirectory = "analytics\\cache";

        /// <summary>
	    /// Storage location for Analytics loggging
	    /// </summary>
        internal const string AnalyticsLoggingDirectory = "analytics\\debug";

        /// <summary>
	    /// Storage location for Analytics settings
	    /// </summary>
        internal const string AnalyticsSettingsStoreDirectory = "analytics\\settings";

        /// <summary>
        /// Storage location for Analytics Metrics
        /// </summary>
        internal const string AnalyticsMetricsStoreDirectory = "analytics\\metrics";
        
        /// <summary>
        /// Nested under AnalyticsMetricsStoreDirectory, so deleting the metrics directory removes
        /// metrics settings as well.
        /// </summary>
        internal const string AnalyticsMetricsSettingsDirectory = "analytics\\metrics\\settings";

        /// <summary>
	    /// Storage location for Analytics to ClientId tombstone lookup files. 
	    /// </summary>
        internal const string AnalyticsTombstoneStoreDirectory = "analytics\\tombstone-metadata";

        #region Format specifiers

        /// <summary>
        /// Format for the Analytics data file timestamp
        /// </summary>
        internal const string ANALYTICS_DATA_FILE_TIMESTAMP = "yyyyMMddHHmmssfffffff";

        /// <summary>
        /// Format for the Analytics temporary timestamp
        /// </summary>
        internal const string ANALYTICS_TEMPORARY_FILE_TEMPLATE = "analytics-temporary-{0}-{1}.tmp";

        #endregion

        #region filenames

        /// <summary>
        /// File names of the debug output written to AnalyticsLoggingDirectory.
        /// </summary>
        internal const string AnalyticsDebugLogsFilename = "analytics-debug-logs.txt";
        internal const string AnalyticsDebugSentDataFilename = "analytics-debug-sent-data.txt";

        /// <summary>
        /// Matches runs of non-alphanumeric characters, which are removed from names before they
        /// are used in file names.
        /// </summary>
        internal const string STORAGE_FILE_TRIM_REG_EXPRESSION = "[^0-9a-zA-Z]+";
        #endregion

        #region OEM folder & settings store

        /// <summary>
        /// OEM folder
        /// </summary>
        internal const string OEMRootDirectory = @"C:\Data\SharedData\OEM\Public";
        /// <summary>
        /// OEM Analytics store directory
        /// </summary>
        internal const string AnalyticsOEMDirectory = @"C:\Data\SharedData\OEM\Public\Analytics";

        /// <summary>
        /// OEM Analytics settings store directory
        /// </summary>
        internal const string AnalyticsOEMSettingsStoreDirectory = @"C:\Data\SharedData\OEM\Public\Analytics\settings";
        #endregion
        /// <summary>
        /// Include 5 previous files (eg, fileA in which 6 events have arrived, will give the event receiver 5 events max. to read before deletion
        /// </summary>
        internal const int ANALYTICS_DATA_FILE_DISCARD_THRESHOLD = 6;

        /// <summary>
        /// If a clashing filename is found when generating new ones, try at max this number of times before giving up.
        /// </summary>
        internal const int ANALYTICS_DATA_FILE_NAME_CREATION_RETRIES = 25;
        
        /// <summary>
        /// In TickLength multiples, if a filename clash is found, wait this many tick lengths until a new one is possible
        /// </summary>
        internal const int WAIT_TO_AVOID_CLASHING_FILENAME_TIMESTAMPS = 10;

        #endregion
    }
}

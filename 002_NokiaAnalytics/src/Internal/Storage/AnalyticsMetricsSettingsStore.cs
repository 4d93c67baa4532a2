/*
 * Persists one metrics settings record as a single file in an application-storage directory. Each
 * static call builds a fresh store, and the file name comes from the template filled with the
 * fixed globaldata parameter. Because of that, SaveSettings and LoadSettings address the same
 * file. LoadSettings returns null when that file is absent, and PurgeAll empties the whole
 * directory.
 */
using Nokia.Analytics.Internal.Platform.Storage;
using Nokia.Analytics.Internal.Storage.Private;
using StoreType = Nokia.Analytics.Internal.Storage.Private.StoreConfiguration.StoreType;

namespace Nokia.Analytics.Internal.Storage
{
    /// <summary>
    /// AnalyticsMetricsSettingsStore Cache
    /// </summary>
    internal class AnalyticsMetricsSettingsStore : DataStoreManager
    {
        public const PlatformDirectoryFactory.StorageType StorageType = PlatformDirectoryFactory.StorageType.Application;

        private const string DirectoryName = @"analytics\metrics\settings";
        private const string SearchFormat = @"metrics-settingsdata-*.dat";
        private const string FileTemplate = @"metrics-settingsdata-{0}.dat";

        private const string GlobalDataTemplateParameter = @"globaldata";

        private AnalyticsMetricsSettingsStore()
            : base(PlatformDirectoryFactory.StorageType.Application, DirectoryName,
                SearchFormat, FileTemplate, StoreType.Settings, GlobalDataTemplateParameter)
        {
            // Replaces the base configuration's file cap with 11 for this directory.
            Configuration.MaxFileCount = 11;
        }

        /// <summary>
        /// Persist the settings dataitem to storage
        /// </summary>
        /// <param name="settings">Metrics settings record to save to storage</param>
        public static void SaveSettings(JSONCCSMetrics settings)
        {
            var cache = new AnalyticsMetricsSettingsStore();

            // Writes through the base class cache, which the constructor configured with the
            // globaldata template parameter.
            cache.Cache.CreateCacheFile(settings, true);
        }

        public static JSONCCSMetrics LoadSettings()
        {
            var cache = new AnalyticsMetricsSettingsStore();

            var fileName = cache.FileName;
            // Checking for the file first lets a missing file yield null rather than an empty
            // record.
            if (!Internal.Storage.Private.Store.FileExists(cache.Configuration.StorageType, cache.Configuration.Directory, fileName))
            {
                return null;
            }

            var settingsData = new JSONCCSMetrics();
            // The read fills settingsData in place. Its return value is not checked, so whatever
            // the read left in the new object is returned.
            Internal.Storage.Private.Store.ReadCacheFile(cache.Configuration.StorageType, cache.Configuration.Directory, fileName, settingsData);

            return (settingsData);
        }

        /// <summary>
        /// Remove the files related with this cache
        /// </summary>
        public static int PurgeAll()
        {
            // Static, so no store instance is needed. It clears the whole directory and returns
            // the value from ClearCache.
            return Store.ClearCache(StorageType, DirectoryName);
        }

        public string FileName
        {
            get
            {
                // Example: metrics-settingsdata-{0}.dat with globaldata gives
                // metrics-settingsdata-globaldata.dat.
                var key = string.Format(Configuration.FileTemplateFormat, Configuration.TemplateParameter);
                return key;
            }
        }
    }
}

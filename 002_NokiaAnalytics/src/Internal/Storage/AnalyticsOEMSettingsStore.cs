using Nokia.Analytics.Internal.Data.OEM;
using Nokia.Analytics.Internal.Platform.Storage;
using Nokia.Analytics.Internal.Storage.Private;

namespace Nokia.Analytics.Internal.Storage
{
    /// <summary>
    /// Persists the OEM settings in the OEM storage area, which the OEM's applications share.
    /// </summary>
    internal class AnalyticsOEMSettingsStore : DataStoreManager
    {
        public const PlatformDirectoryFactory.StorageType StorageType = PlatformDirectoryFactory.StorageType.OEM;
        private const string DirectoryName = @"analytics\oem";
        private const string SearchFormat = @"analytics-oemsettings-*.dat";
        private const string FileTemplate = @"analytics-oemsettings-{0}.dat";
        private const string OEMDataTemplateParameter = @"oemdata";

        private readonly OEMData oemData;

        public AnalyticsOEMSettingsStore(OEMData oemData)
            : base(StorageType, DirectoryName, SearchFormat, FileTemplate, StoreConfiguration.StoreType.Settings, OEMDataTemplateParameter, 1)
        {
            this.oemData = oemData;
        }

        public string FileName
        {
            get { return string.Format(Configuration.FileTemplateFormat, Configuration.TemplateParameter); }
        }

        public void Save()
        {
            this.Cache.CreateCacheFile(oemData, true);
        }

        public void Load()
        {
            if (Store.FileExists(Configuration.StorageType, Configuration.Directory, FileName))
            {
                Store.ReadCacheFile(Configuration.StorageType, Configuration.Directory, FileName, oemData);
            }
        }

        public static int PurgeAll()
        {
            return Store.ClearCache(StorageType, DirectoryName);
        }
    }
}

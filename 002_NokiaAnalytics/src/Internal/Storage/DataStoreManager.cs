using Nokia.Analytics.Internal.Logging;
using Nokia.Analytics.Internal.Platform.Storage;
using Nokia.Analytics.Internal.Storage.Private;

namespace Nokia.Analytics.Internal.Storage
{
    /// <summary>
    /// Base of the stores: holds one store configuration (storage area, directory, file name
    /// pattern, store type) and the Store that works on it. The same class stands in 022 for
    /// stores without a storage area; this version names the area as well.
    /// </summary>
    internal class DataStoreManager
    {
        public DataStoreManager(PlatformDirectoryFactory.StorageType storageType, string directory, string searchFormat,
                                string templateFormat, StoreConfiguration.StoreType cacheType,
                                string templateParameter = null, int maxFileCount = 1)
        {
            Configuration = new StoreConfiguration(storageType, directory, searchFormat, templateFormat)
                {
                    TemplateParameter = templateParameter,
                    MaxFileCount = maxFileCount,
                    Type = cacheType,
                };
            // The store shares this configuration, so later changes (MaxFileCount) reach it.
            Cache = new Store(Configuration);
        }

        /// <summary>
        /// The number of files the store holds now.
        /// </summary>
        public int FileCount
        {
            get { return Cache.FileNames.Count; }
        }

        /// <summary>
        /// Renames the files of an older layout, named with the client key in plain, to the
        /// current names that carry the key's hash.
        /// </summary>
        public static void MigrateLegacyDataFilesToCurrentClientHashedFileNameFormat(PlatformDirectoryFactory.StorageType storageType,
            string directory, string oldFilePatternKey, string searchFormat)
        {
            Store.MigrateLegacyDataFilesToCurrentClientHashedFileNameFormat(storageType, directory, oldFilePatternKey, searchFormat);
        }

        internal StoreConfiguration Configuration { get; private set; }

        internal Store Cache { get; private set; }

        internal string TemplateParameterOrNull
        {
            get { return Configuration.TemplateParameter; }
        }
    }
}

/*
 * Base for file stores that pairs one StoreConfiguration with the Store built on it. The
 * constructor fills the configuration from its arguments before creating the Store. Subclasses
 * then adjust it, as the settings and tombstone stores do with MaxFileCount.
 */
using System;
using Nokia.InAppAnalytics.Internal.Logging;
using Nokia.InAppAnalytics.Internal.Storage.Private;

namespace Nokia.InAppAnalytics.Internal.Storage
{
    /// <summary>
    ///     This class sepcifies the public methods of the thread-safe cache
    /// </summary>
    internal class DataStoreManager
    {
        #region Constructor
        /// <summary>
        /// Without the optional arguments, the template parameter is null and the limit is one
        /// file.
        /// </summary>
        public DataStoreManager(string directory, string searchFormat,
                                          string templateFormat,
                                          StoreConfiguration.StoreType cacheType,
                                          string templateParameter = null, int maxFileCount = 1)
        {
            Configuration = new StoreConfiguration(directory, searchFormat, templateFormat)
                {
                    TemplateParameter = templateParameter,
                    MaxFileCount = maxFileCount,
                    Type = cacheType,
                };
            Cache = new Store(Configuration);
        }
        #endregion //Constructor

        #region Properties
        public int FileCount
        {
            get
            {
                // FileNames is read once, so the logged count and the returned count always match.
                var bundles = Cache.FileNames;
                LoggingManager.InfoExit(LogCategory.Store,
                                        "file count: {0}, templateParam: {1}",
                                        bundles.Count, Configuration.TemplateParameter);
                return bundles.Count;
            }
        }

        /// <summary>
        /// The setter is private, but the configuration object stays mutable;
        /// AnalyticsTombstoneStore changes its TemplateParameter for each file.
        /// </summary>
        internal StoreConfiguration Configuration {get; private set;}
        internal Store Cache {get; private set;}
        /// <summary>
        /// This is null when the store was built without a template parameter and none was set
        /// later.
        /// </summary>
        internal string TemplateParameterOrNull
        { 
            get
            {
                return Configuration.TemplateParameter;
            }
        }
        #endregion //Properties
    }
}

/*
 * Persists a single JSONCCSMetrics settings object as a file in its own settings directory. Each
 * static method builds a short-lived instance whose base configuration fixes the directory, search
 * pattern, file template and the "globaldata" template parameter. Because of this, save and load
 * agree on the same file name.
 */
using Nokia.InAppAnalytics.Internal.Storage.Private;

namespace Nokia.InAppAnalytics.Internal.Storage
{
    /// <summary>
    ///     Cache of analytic metric settings.
    /// </summary>
    internal class AnalyticsMetricsSettingsStore : DataStoreManager
    {
        #region Const
        const string DirectoryName = "analytics\\metrics\\settings";
        const string SearchFormat = "metrics-settingsdata-*.dat";
        const string FileTemplate = "metrics-settingsdata-{0}.dat";
        const string GlobalDataTemplateParameter = "globaldata";
        #endregion //Const

        #region Constructor
        /// <summary>
        /// The constructor is private, so instances only come from the static methods. The base
        /// receives a file limit of 1, which the body then raises to 11.
        /// </summary>
        private AnalyticsMetricsSettingsStore()
            : base(DirectoryName, SearchFormat, FileTemplate,
                   StoreConfiguration.StoreType.Settings, GlobalDataTemplateParameter, 1)
        {
            Configuration.MaxFileCount = 11;
        }
        #endregion //Constructor

        #region Methods
        public static void SaveSettings(JSONCCSMetrics settings)
        {
            var settingsStore = new AnalyticsMetricsSettingsStore();
            settingsStore.Cache.CreateCacheFile(settings, true);
        }

        public static JSONCCSMetrics LoadSettings()
        {
            var settingsStore = new AnalyticsMetricsSettingsStore()
                                    {
                                            };
            var fileName = settingsStore.FileName;
            // A missing file yields null rather than an empty settings object, so callers must
            // handle null.
            if (!Store.FileExists(settingsStore.Configuration.Directory, fileName)) {
                return null;
            }
            // Built with null arguments, then filled in place by Store.ReadCacheFile from the file
            // found above.
            var metricsSettings = new JSONCCSMetrics(null, null, null);
            Store.ReadCacheFile(settingsStore.Configuration.Directory,
                                 fileName, metricsSettings);
            return metricsSettings;
        }
        public static int PurgeAll()
        {
            // Clears the whole directory without needing an instance and returns the count that
            // Store.ClearCache reports.
            return Store.ClearCache(DirectoryName);
        }
        #endregion //Methods

        #region Properties
        public string FileName
        {
            get
            {
                // Formats the configuration's file template with its template parameter, which
                // this class always sets to GlobalDataTemplateParameter.
                var fileName = string.Format(Configuration.FileTemplateFormat,
                                       Configuration.TemplateParameter);
                return fileName;
            }
        }

        #endregion //Properties
    }
}

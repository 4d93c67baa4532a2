/*
 * Keeps metric event data as files in one cache directory. Every read, write and delete is
 * serialized on a single static lock shared by all instances and the static purge methods. Save
 * writes one cache file per call. Load gathers the events of every current file into one
 * MetricStoreData and hands back the list of files it read, so the caller can pass that list to
 * Purge once the events are handled. PurgeAll and PurgeExpired remove files wholesale or by age.
 */
using System;
using System.Collections.Generic;
using Nokia.InAppAnalytics.Internal.Logging;
using Nokia.InAppAnalytics.Internal.Metrics;
using Nokia.InAppAnalytics.Internal.Storage.Private;

namespace Nokia.InAppAnalytics.Internal.Storage
{
    /// <summary>
    ///     Manages a thread-safe cache of metric event and associated instantiation and usage data. 
    /// </summary>
    internal class AnalyticsMetricsStore
    {
        #region Const
        public const string DirectoryName = "analytics\\metrics";
        public const string SearchFormat = "analytics-metrics*.dat";
        public const string FileTemplate = "analytics-metrics-{0}-{1}.dat";
        /// <summary>
        /// The lock is static, so separate instances and the static purge methods all exclude each
        /// other.
        /// </summary>
        static object TheStoreLock = new Object();
        #endregion //Const

        #region Constructor
        public AnalyticsMetricsStore()
        {
            // Files are limited to 100 and tagged with the fixed metrics client key as the
            // template parameter.
            Configuration = new StoreConfiguration(DirectoryName, SearchFormat, FileTemplate)
                {
                    Type = StoreConfiguration.StoreType.Client,
                    MaxFileCount = 100,
                    TemplateParameter = "<METRICS_CLIENT_KEY>",
                };
            Cache = new Store(Configuration);
        }
        #endregion //Constructor

        #region Properties
        /// <summary>
        /// Counts the files Store currently lists, without taking TheStoreLock.
        /// </summary>
        public int CacheSize { get { return Cache.FileNames.Count; } }
        internal StoreConfiguration Configuration { get; private set; }
        internal Store Cache { get; set; }
        #endregion //Properties

        #region Methods
        /// <summary>
        ///     Saves the metric data to the cache
        /// </summary>
        /// <param name="storeData">The metric data to store.</param>
        public void Save(MetricStoreData storeData)
        {
            lock (TheStoreLock)
            {
                // Every exception from writing is swallowed, so a failed write gives the caller no
                // signal and that data is not stored.
                try
                {
                    Cache.CreateCacheFile(storeData, false);
                }
                catch (Exception)
                {
                }
            }
        }

        public MetricStoreData Load(out IList<string> loadedFiles)
        {
            var entries = new MetricStoreData();
            loadedFiles = null;

            lock (TheStoreLock)
            {
                // The file names are snapshotted under the lock and serve as both the read list
                // and the out value. Files written after this point are therefore neither read nor
                // removed when this list is later passed to Purge.
                loadedFiles = new List<string>(Cache.FileNames);

                foreach (var filename in loadedFiles)
                {
                    var result = Store.ReadCacheFile<MetricStoreData>(
                        DirectoryName, filename);
                    // A file that reads as null is skipped but still stays in loadedFiles. Events
                    // are appended in list order; for example, files holding 2 and 3 events yield
                    // 5 events.
                    if (result != null)
                    {
                        entries.StoredEvents.AddRange(result.StoredEvents);
                    }
                }
            }
            return entries;
        }

        public static int PurgeAll()
        {
            int cacheFileCount;
            lock (TheStoreLock)
            {
                cacheFileCount = Store.ClearCache(DirectoryName);
            }
            return cacheFileCount;
        }
        public static int Purge(IEnumerable<string> filesToDelete)
        {
            // Null is rejected before the lock is taken; an empty sequence is passed straight
            // through to Store.
            if (filesToDelete == null)
            {
                throw new ArgumentNullException("filesToDelete");
            }

            int filecount = 0;
            lock (TheStoreLock)
            {
                filecount = Store.ClearFilesFromCache(DirectoryName, filesToDelete);
            }
            return filecount;
        }

        /// <summary>
        /// Age-based cleanup with a default of six months, limited to names that match
        /// SearchFormat.
        /// </summary>
        public int PurgeExpired(int agedInMonths = 6)
        {
            int filecount = 0;
            lock (TheStoreLock)
            {
                filecount = Store.ClearFilesFromCache(DirectoryName,
                                                      SearchFormat,
                                                      agedInMonths,
                                                      string.Empty);
            }
            return filecount;
        }
        #endregion //Methods
    }
}

using System;
using System.Collections.Generic;
using Nokia.InAppAnalytics.Internal.Logging;
using Nokia.InAppAnalytics.Internal.Storage;

namespace Nokia.InAppAnalytics.Internal.Metrics {
    /// <summary>
    /// Buffers metric events in memory and writes them to the disk cache on Store. Every access to
    /// the buffer goes through locker.
    /// </summary>
    internal class MetricStoreProxy : IDisposable {
        private readonly object locker = new object();
        private MetricStoreData memoryBuffer = new MetricStoreData();

        private readonly AnalyticsMetricsStore diskCache = new AnalyticsMetricsStore();

        public MetricStoreProxy() {
        }

        /// <summary>
        /// Dispose(false) does no work, so an instance that is finalized without being disposed
        /// does not write its buffer to disk.
        /// </summary>
        ~MetricStoreProxy() {
            Dispose(false);
        }

        #region public methods

        /// <summary>
        /// Writes all the (in memory) cached metric events to the hard drive (isolated storage) and deletes the contents of the memory cache
        /// </summary>
        public int Store() {
            // The returned count is taken before any purge or overflow metric is added, so it can
            // be up to two lower than the number of events written.
            LoggingManager.InfoEntry(LogCategory.Metrics, "");
            int numSavedEvents = 0;

            lock (locker) {
                numSavedEvents = memoryBuffer.StoredEvents.Count;
                LoggingManager.Info(LogCategory.Metrics, "Got {0} events in memory to write to disk...", numSavedEvents);
                if (numSavedEvents > 0) {
                    int cacheSize = diskCache.CacheSize;
                    // This runs when the cache holds 19 or more files (cacheSize + 1 >= 20), so
                    // expired files are purged whenever the limit is reached.
                    if (cacheSize + 1 >= 20) {
                        // Limit has been reached.  
                        // Before adding a new log, make sure there's room (by deleting old ones)
                        int numRemovedFiles = diskCache.PurgeExpired(6);
                        // A purge metric is recorded only when files were actually removed. It
                        // goes into the buffer, so it is written in this same save.
                        if (numRemovedFiles > 0) {
                            AnalyticsCustomParameters customParams = new AnalyticsCustomParameters();
                            customParams["aac.metrics.count.deleted.files"] = numRemovedFiles;
                            memoryBuffer.StoredEvents.Add(new AnalyticsMetricsStoreEvent("METRICS_CLIENT_KEY_PLACEHOLDER",
                                                                                         MetricType.CachePurge,
                                                                                         customParams));
                        }

                        // Check one more time and log as overflow
                        cacheSize = diskCache.CacheSize;
                        // cacheSize was reread above, so the save check below sees the count after
                        // the purge.
                        if (cacheSize + 1 == 20) {
                            // still filled up.  Log that this is the last bundle written before the cache is full
                            AnalyticsCustomParameters customParams = new AnalyticsCustomParameters();
                            customParams["aac.metrics.failure.reason"] = "Last bundle to cache before full";
                            customParams["aac.metrics.count.events"] = 0;
                            memoryBuffer.StoredEvents.Add(new AnalyticsMetricsStoreEvent("METRICS_CLIENT_KEY_PLACEHOLDER", MetricType.CacheOverflow, customParams));
                        }
                    }

                    // With 20 or more files, nothing is written, yet the buffer is still cleared
                    // below, so those events are not kept.
                    if (cacheSize < 20) {
                        diskCache.Save(memoryBuffer);
                    }

                    // clear the in memory cache
                    memoryBuffer.StoredEvents.Clear();
                }
            }
            LoggingManager.InfoExit(LogCategory.Metrics, "");
            return numSavedEvents;
        }

        /// <summary>
        /// Reconstitutes any events written to the hard drive back into memory
        /// </summary>
        public void Restore() {
            IList<string> loadedFiles;
            lock (locker) {
                // This replaces the buffer entirely. Events queued since the last Store are
                // discarded, and the loaded file names are not kept.
                memoryBuffer = diskCache.Load(out loadedFiles);
            }
        }

        /// <summary>
        /// Reads all cache files
        /// </summary>
        /// <returns>the restored cached data</returns>
        public MetricStoreData ReadFilesFromDisk(out IList<string> loadedFiles) {
            lock (locker) {
                // Returns a separately loaded copy and leaves the in-memory buffer as it is.
                MetricStoreData memoryBuffer = diskCache.Load(out loadedFiles);
                return memoryBuffer;
            }
        }

        /// <summary>
        /// Adds to in memory cache
        /// </summary>
        /// <param name="metricsEvent"></param>       
        public void QueueInMemory(AnalyticsMetricsStoreEvent metricsEvent) {
            lock (locker) {
                memoryBuffer.StoredEvents.Add(metricsEvent);
            }
        }

        public void SaveOverTheAirConfig(JSONCCSMetrics metricsConfig) {
            // NOP: reserved for the future
            return;
        }

        public int CacheFileCount {
            // This is read without taking locker.
            get { return diskCache.Cache.FileNames.Count; }
        }

        public int UnflushedMemoryEvents {
            get {
                lock (locker) {
                    return memoryBuffer.StoredEvents.Count;
                }
            }
        }

        #endregion

        #region IDisposable implementation

        /// <summary>
        /// Disposes of the instance, diposing all members appropriately.
        /// </summary>
        public void Dispose() {
            Dispose(true);
        }

        /// <summary>
        /// Performs the dispose.
        /// </summary>
        /// <param name="isDisposing">true if explicitly disposing, in which case
        /// the method should clean up all owned resources, (including unmanaged).
        /// False if being disposed by the finaliser, in which case only the
        /// unmanaged resources should be cleaned up.</param>
        protected void Dispose(Boolean isDisposing) {
            // The explicit path writes the buffer to disk before suppressing finalization. If
            // Store throws, finalization stays enabled.
            if (isDisposing) {
                // dispose of any remaining cached events to the disk cache
                Store();

                // Suppress finalisation of this disposed instance within the garbage collector.
                GC.SuppressFinalize(this);
            }
        }

        #endregion

    }
}

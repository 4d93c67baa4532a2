using System;
using System.Threading;

using Nokia.InAppAnalytics.Internal.Data.Framework;
using Nokia.InAppAnalytics.Internal.Logging;
using Nokia.InAppAnalytics.Internal.Queue;

namespace Nokia.InAppAnalytics.Internal.Metrics
{
    /// <summary>
    /// Main interface for metrics functions.
    /// </summary>
    internal class MetricManager
    {
        readonly MetricStoreProxy storeProxy;
        readonly MetricConfiguration configuration;

        MetricEventCommitter client;

        readonly object locker = new object();

        /// <summary>
        /// Constructor.
        /// </summary>
        public MetricManager() {}

        /// <summary>
        /// Log entry for an exception.
        /// </summary>
        public void LogException(AnalyticsMetricExceptionEvent exceptionEvent) {}

        /// <summary>
        /// General metric.
        /// </summary>
        /// <param name="metricEvent"></param>
		public void LogMetric(MetricEvent metricEvent) {}

        public void Abort() {}

        public void Save() {}

        public void Restore() {}

        /// <summary>
        /// Count of cache files stored.
        /// </summary>
        public int CacheFileCount { get { return 0; } }

        /// <summary>
        /// Count of events that are not yet flushed from memory.
        /// </summary>
        public int UnflushedMemoryEvents { get { return 0; } }

        /// <summary>
        /// Reacts only when the data uploader starts on a queue that does not belong to the metrics
        /// client itself, so uploading metrics never starts the committer again.
        /// </summary>
        void HandleQueueChanged(ClientInfo client, WorkQueueEvent queueEvent, object metaData)
        {
            if(queueEvent == WorkQueueEvent.QueueStartedDataUploader)
            {
                bool isLogger = MetricUtils.IsMetrics(client.Type, client.Key);
                if(!isLogger)
                {
                    try
                    {
                        // Spin up only one metric committer internal.
                        Monitor.Enter(locker);
                        if(this.client == null)
                        {
                            this.client = new MetricEventCommitter(storeProxy, configuration);
                        }
                        this.client.SpinUp();
                    }
                    finally
                    {
                        // Exit sits in finally so the lock is released even if creating the
                        // committer or SpinUp throws.
                        Monitor.Exit(locker);
                    }
                }
            }
        }
    }
}

/*
 * Runs as a synchronous queued task that saves one JSON analytics bundle to the client's data
 * cache and then logs a metric describing the outcome. A full cache shows up as
 * AnalyticsCacheFullException, which is logged and switches the metric type from CacheWrite to
 * CacheOverflow. The metric is built and logged whether or not the save succeeded.
 */
using System;
using Nokia.InAppAnalytics.Internal.Data.Client;
using Nokia.InAppAnalytics.Internal.Data.Framework;
using Nokia.InAppAnalytics.Internal.Logging;
using Nokia.InAppAnalytics.Internal.Metrics;
using Nokia.InAppAnalytics.Internal.Queue.Framework;
using Nokia.InAppAnalytics.Internal.Storage;

namespace Nokia.InAppAnalytics.Internal.Queue.Tasks {
    internal class TaskCacheWrite : TaskAnalyticsSynchronous {
        private readonly JSONAnalytics jsonData;
        public TaskCacheWrite(Analytics analytics, JSONAnalytics jsonData)
            : base(analytics, TaskType.CacheWrite) {
            this.jsonData = jsonData;
        }

        protected override void PerformTask() {
            LoggingManager.InfoEntry(LogCategory.Tasks, "{0}", ToString());

            ClientData clientData = Analytics.Data.ClientSpecificData;
            AnalyticsDataCacheStore cacheStore = clientData.DataCache;
            var metricType = MetricType.CacheWrite;
            try {
                LoggingManager.Info(LogCategory.Tasks, "{0}, got {1} events and {2} counters to save...", ToString(), jsonData.Envelope.Events.Count, jsonData.Envelope.Counters.Count);
                cacheStore.Save(jsonData);
            } catch(AnalyticsCacheFullException e) {
                LoggingManager.Exception(e);
                metricType = MetricType.CacheOverflow;
            }
            // Returns null when the bundle has no events, so Log can receive null here.
            MetricEvent eventData = MetricUtils.PrepareCacheWriteOrOverflowMetric(jsonData, metricType);
            Analytics.MetricsProxy.Log(eventData);

            LoggingManager.InfoExit(LogCategory.Tasks, "{0}", ToString());
        }
    }
}

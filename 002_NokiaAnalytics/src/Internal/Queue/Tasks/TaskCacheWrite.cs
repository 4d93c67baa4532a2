/*
 * Saves analytics data to the client's data cache, then logs a metric about that write. With no
 * data given, it instead builds a JSONAnalytics from the client's current event container and
 * clears that container's events.
 */
using Nokia.Analytics.Internal.Data.Client;
using Nokia.Analytics.Internal.Logging;
using Nokia.Analytics.Internal.Metrics;
using Nokia.Analytics.Internal.Queue.Framework;
using Nokia.Analytics.Internal.Storage;

namespace Nokia.Analytics.Internal.Queue.Tasks
{
  /// <summary>
  /// This task caches telemetry data locally in the client's isolated storage.
  /// </summary>
  internal class TaskCacheWrite : TaskAnalyticsSynchronous
  {
    #region Private Fields

    private readonly JSONAnalytics jsonData;
    #endregion
    
    #region Constructor and Methods
    #region Constructor

    public TaskCacheWrite(AnalyticsHandle analytics, JSONAnalytics jsonData) : 
      base(analytics, TaskType.CacheWrite)
    {
      this.jsonData = jsonData;
    }
    #endregion

    protected override void PerformTask()
    {
      ClientData clientData           = this.Analytics.Data.ClientSpecificData;

      var dataCache                   = clientData.DataCache;

      JSONAnalytics jsonAnalytics     = this.jsonData;

      if (jsonAnalytics == null)
      {
        // The JSONAnalytics is built from the container's JSON before ClearAllEvents runs, and it
        // is this built object that gets saved.
        jsonAnalytics                 = new JSONAnalytics(clientData.EventContainer.Json);

        clientData.EventContainer.ClearAllEvents();
      }

      MetricType metricType           = MetricType.CacheWrite;

      try
      {
        dataCache.Save(jsonAnalytics);
      }
      catch (AnalyticsCacheFullException)
      {
        metricType                    = MetricType.CacheOverflow;
      }

      // The metric counts events and custom parameters. For example, 3 events carrying 2
      // parameters each give 3 and 6. With zero events the metric is null, and that null is passed
      // to Log as is.
      MetricEvent metric              = MetricUtils.PrepareCacheWriteOrOverflowMetric(jsonAnalytics, 
                                                                                      metricType);
      this.Analytics.MetricsProxy.Log(metric);
    }
    #endregion
  }
}

using System;

namespace Nokia.Analytics.Internal.Metrics
{
  internal static class MetricUtils
  {
    /// <summary>
    /// This is the Product ID, which uniquely identifies analytics running as middleware, as a 
    /// live.analytics (or equivalent ID).
    /// </summary>
    private const string analyticsProductId = "ANALYTICS_PRODUCT_ID_PLACEHOLDER";

    /// <summary>
    /// Identifies if this client type is sending a metric against itself, to its own Product ID. 
    /// Necessary because metrics must not generate a metric if a metric is being logged about 
    /// itself, else an infinite loop emerges.
    /// </summary>
    /// <param name="key">Key for the event being logged.</param>
    /// <returns>True if this is a metric, else false.</returns>
    public static bool IsMetrics(string key)
    {
      bool isMetrics = IsMetrics(ClientType.Middleware, key);

      return (isMetrics);
    }

    /// <summary>
    /// Identifies if this client type is sending a metric against itself, to its own Product ID. 
    /// Necessary because metrics must not generate a metric if a metric is being logged about 
    /// itself, else an infinite loop emerges.
    /// </summary>
    /// <param name="type">Type of client with a live.analytics response.</param>
    /// <param name="key">Key for the event being logged.</param>
    /// <returns>True if this is a metric, else false.</returns>
    public static bool IsMetrics(ClientType type, string key)
    {
      // Matching is case-insensitive and only middleware clients qualify, so a non-middleware
      // client sending the same key is not treated as a metric.
      return ((type == ClientType.Middleware) &&
              (string.Compare(key, analyticsProductId, StringComparison.OrdinalIgnoreCase) == 0));
    }

    /// <summary>
    /// Some metric types exist as a result of another metric type being logged. This causes problems 
    /// in testing harness results, so the result is that only one top-level metric can be logged to 
    /// prevent this problem from showing up. This is the way testing systems developed their own 
    /// test structure layers. If this metric type can result in another be logged because of some 
    /// analytics interaction, it cannot result in the top level metric being sent. e.g. a full cache 
    /// will lead to data truncation taking place, but it does not mean that a cache write failure 
    /// takes place when the cache actually grows and is overwritting old data (as it always does).
    /// </summary>
    /// <param name="eventObject">Metric event about to be logged.</param>
    /// <returns>True if the metric may be logged, else false.</returns>
    public static bool CanLogForMetricsItself(MetricEvent eventObject)
    {
      // CacheWrite and QueuePurge are blocked because those metrics are triggered as a side effect
      // of other logging. Every other type is allowed.
      bool canLogMetrics = false;

      switch (eventObject.MetricType)
      {
        case MetricType.CacheWrite:
        case MetricType.QueuePurge:
          canLogMetrics = false;
          break;

        default:
          canLogMetrics = true;
          break;
      }

      return (canLogMetrics);
    }

    #region Metric Name and Category

    /// <summary>
    /// Throws for any type without a category. A new MetricType needs a case here, in GetMetricName
    /// and in GetMetricByNameName.
    /// </summary>
    public static string GetMetricCategory(MetricType metric)
    {
      switch (metric)
      {
        case MetricType.IntakeError:
        case MetricType.ConfigurationError:
          return ("aac.metrics.communication");

        case MetricType.DataTruncation:
        case MetricType.CacheOverflow:
        case MetricType.CacheWrite:
        case MetricType.CachePurge:
        case MetricType.QueuePurge:
          return ("aac.metrics.data.management");
          
        case MetricType.AnalyticsUpgrade:
          return ("aac.metrics.domain");

        case MetricType.Error:
          return ("aac.metrics.error");

        default:
          throw new Exception("Invalid metric type");
      }
    }

    public static string GetMetricName(MetricType metric)
    {
      switch (metric)
      {
        case MetricType.IntakeError:
          return ("aac.metrics.communication.intake.error");

        case MetricType.ConfigurationError:
          return ("aac.metrics.communication.ota_config.error");

        case MetricType.DataTruncation:
          return ("aac.metrics.data.management.truncation");

        case MetricType.AnalyticsUpgrade:
          return ("aac.metrics.analytics.upgrade");

        case MetricType.CacheOverflow:
          return ("aac.metrics.data.management.cache.overflow");

        case MetricType.CacheWrite:
          return ("aac.metrics.data.management.cache.write");
          
        case MetricType.CachePurge:
          return ("aac.metrics.data.management.cache.purge");

        case MetricType.QueuePurge:
          return ("aac.metrics.data.management.queue.purge");
          
        case MetricType.Error:
          return ("aac.metrics.error");

        default:
          throw new Exception("Invalid metric type");
      }
    }

    /// <summary>
    /// Exact inverse of GetMetricName. Names must match case-sensitively or it throws.
    /// </summary>
    public static MetricType GetMetricByNameName(string metric)
    {
      switch (metric)
      {
        case "aac.metrics.communication.intake.error":
          return MetricType.IntakeError;
          
        case "aac.metrics.communication.ota_config.error":
          return MetricType.ConfigurationError;

        case "aac.metrics.data.management.truncation":
          return MetricType.DataTruncation;

        case "aac.metrics.analytics.upgrade":
          return MetricType.AnalyticsUpgrade;

        case "aac.metrics.data.management.cache.overflow":
          return MetricType.CacheOverflow;

        case "aac.metrics.data.management.cache.write":
          return MetricType.CacheWrite;

        case "aac.metrics.data.management.cache.purge":
          return MetricType.CachePurge;

        case "aac.metrics.data.management.queue.purge":
          return MetricType.QueuePurge;

        case "aac.metrics.error":
          return MetricType.Error;
          
        default:
          throw new Exception("Invalid metric type");
      }
    }

    #endregion
    #region Metric Preparation

    /// <summary>
    /// Returns null when nothing was purged, so callers must handle a missing metric.
    /// </summary>
    public static MetricEvent PrepareCachePurgeMetric(int numberOfFilesPurged)
    {
      MetricEvent metric = null;

      if (numberOfFilesPurged > 0)
      {
        AnalyticsCustomParameters parameters = new AnalyticsCustomParameters();

        parameters["aac.metrics.count.deleted.files"] = numberOfFilesPurged;

        metric              = new MetricEvent(MetricType.CachePurge, parameters);
      }

      return (metric);
    }

    /// <summary>
    /// The event is copied into a JSON form so it can share the list-based counting below.
    /// </summary>
    public static MetricEvent PrepareCacheWriteOrOverflowMetric(AnalyticsEventData eventObject, MetricType metricType)
    {
      MetricEvent metric = PrepareCacheWriteOrOverflowMetric(new JSONAnalyticsEvent()
      {
        CustomParameters  = eventObject.Parameters.CombinedCustomParameterData,

        EventName         = eventObject.EventName,
        EventType         = (int)eventObject.InternalEventType, 
        ScreenName        = eventObject.ScreenName
      },
      metricType);

      return (metric);
    }

    public static MetricEvent PrepareCacheWriteOrOverflowMetric(JSONAnalyticsEvent eventObject, MetricType metricType)
    {
      MetricEvent metric = PrepareCacheWriteOrOverflowMetric(new JSONAnalyticsEvent[] { eventObject }, metricType);

      return (metric);
    }

    public static MetricEvent PrepareCacheWriteOrOverflowMetric(JSONAnalytics events, MetricType metricType)
    {
      MetricEvent metric = PrepareCacheWriteOrOverflowMetric(events.Envelope.Events, metricType);

      return (metric);
    }

    /// <summary>
    /// Returns null for zero or negative counts.
    /// </summary>
    public static MetricEvent PrepareQueuePurgeMetric(int purgedEventCount)
    {
      MetricEvent metric = null;

      if (purgedEventCount > 0)
      {
        AnalyticsCustomParameters parameters = new AnalyticsCustomParameters();

        parameters["aac.metrics.count.events"] = purgedEventCount;

        metric                                 = new MetricEvent(MetricType.QueuePurge, parameters);
      }

      return (metric);
    }

    /// <summary>
    /// The metric is tagged ConfigurationError even when the failure came from an intake upload.
    /// </summary>
    public static MetricEvent PrepareCommunicationMetric(string statusMessage, DateTime startTime)
    {
      AnalyticsCustomParameters parameters = new AnalyticsCustomParameters();

      // Messages over 1000 characters are cut to 999. For example, 1500 characters become 999,
      // while exactly 1000 characters are kept unchanged.
      if (statusMessage != null && statusMessage.Length > 1000)
      {
        statusMessage                      = statusMessage.Substring(0, 999);
      }

      // A null or empty reason is replaced with a fixed "unknown" marker, so the parameter is
      // always present.
      parameters["aac.metrics.failure.reason"] = string.IsNullOrEmpty(statusMessage) ? 
                                                        "aac.metrics.failure.reason.unknown" : statusMessage;

      var eventObject                    = new MetricEvent(MetricType.ConfigurationError, parameters);

      return (eventObject);
    }

    /// <summary>
    /// An empty or null version is left out rather than sent as blank. With both empty, the metric
    /// has no version parameters.
    /// </summary>
    public static MetricEvent PrepareDataUpgradeMetric(string appPrevVersion, string nacPrevVersion)
    {
      AnalyticsCustomParameters parameters = new AnalyticsCustomParameters();

      if (!string.IsNullOrEmpty(appPrevVersion))
      {
        parameters["aac.metrics.domain.version.previous"] = appPrevVersion; 
      }
      if (!string.IsNullOrEmpty(nacPrevVersion))
      {
        parameters["aac.metrics.analytics.version.previous"] = nacPrevVersion;
      }

      MetricEvent eventObject = new MetricEvent(MetricType.AnalyticsUpgrade, parameters);

      return (eventObject);
    }

    /// <summary>
    /// Returns null for an empty list. The custom parameter count is added only when it is above
    /// zero. For example, 3 events with 2, 0 and 1 parameters give 3 events and 3 parameters.
    /// </summary>
    private static MetricEvent PrepareCacheWriteOrOverflowMetric(System.Collections.Generic.IList<JSONAnalyticsEvent> events, 
                                                                 MetricType metricType)
    {
      MetricEvent metric = null;

      int eventCount = events.Count;

      if (eventCount > 0)
      {
        int customParameterCount = 0;

        foreach (JSONAnalyticsEvent analyticsEvent in events)
        {
          // Throws if any event has a null CustomParameters collection.
          customParameterCount += (analyticsEvent.CustomParameters.Count);
        }

        AnalyticsCustomParameters parameters              = new AnalyticsCustomParameters();

        parameters["aac.metrics.count.events"]            = eventCount;

        if (customParameterCount > 0)
        {
          parameters["aac.metrics.count.customparameters"]  = customParameterCount;
        }

        metric = new MetricEvent(metricType, parameters);
      }

      return (metric);
    }
    #endregion 
  }
}

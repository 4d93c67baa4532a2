using System;
using System.Collections.Generic;
using Nokia.Analytics.Internal.Storage;
using System.Collections;

namespace Nokia.Analytics.Internal.Metrics
{
  /// <summary>
  /// Encapsulates all the metrics logging functionality.
  /// </summary>
  /// <remarks>
  /// If "FEATURE_METRICS" is not defined, all methods become stubs to avoid runtime overhead
  /// </remarks>
  class MetricManager
  {
    /// <summary>
    /// Creates a new MetricManager instance
    /// </summary>
    public MetricManager ()
    {
    }

    /// <summary>
    /// This method updates cached on disk metrics config
    /// Shall be used when we receive fresh AAC configuration from client
    /// </summary>
    /// <param name="metricsSettings">Metrics config from AAC</param>
    public void UpdateMetricsSettings(JSONCCSMetrics metricsSettings)
    {
      // This is not conditional: settings are saved even when the feature is off.
      AnalyticsMetricsSettingsStore.SaveSettings(metricsSettings);
    }
    /// <summary>
    /// Logs exception metrics
    /// </summary>
    /// <param name="exceptionEvent">Exception event to be logged</param>
    [System.Diagnostics.Conditional("FEATURE_METRICS")]
    public void LogException(AnalyticsMetricExceptionEvent exceptionEvent)
    {
    }

    /// <summary>
    /// Log generic metrics
    /// </summary>
    /// <param name="metricEvent">Metric event to be logged</param>
    [System.Diagnostics.Conditional("FEATURE_METRICS")]
    public void LogMetric(MetricEvent metricEvent)
    {
    }

    /// <summary>
    /// Shuts down functionality and releases all finalizable resources.
    /// </summary>
    [System.Diagnostics.Conditional( "FEATURE_METRICS" )]
    public void Abort()
    {
    }

    /// <summary>
    /// Save the current memory cache if it has any events
    /// </summary>
    [System.Diagnostics.Conditional( "FEATURE_METRICS" )]
    public void Save( bool tracingEnabled )
    {
    }

    /// <summary>
    /// Restore the channel cache with events from previous runs
    /// </summary>
    [System.Diagnostics.Conditional("FEATURE_METRICS")]
    public void Restore()
    {
    }

    /// <summary>
    /// Always 0 in this build.
    /// </summary>
    public int CacheFileCount
    {
      get { return 0; }
    }
    /// <summary>
    /// Always 0 in this build.
    /// </summary>
    public int UnflushedMemoryEvents
    {
      get { return 0; }
    }

    /// <summary>
    /// Gets the list of fields to help catch lock files during storage operation.
    /// </summary>
    public List<string> LockedMetricsCacheFiles
    {
      // A new empty list on each read, so adding to it has no effect.
      get { return new List<string>();  }
    }
    /// <summary>
    /// Gets the list of analytics files and protects it from writing operation until <see cref="ClearRequestFilesFromMetricsCacheLock"/> is called.
    /// </summary>
    /// <param name="clientKey">
    /// The client key of files which the method must return. This must be the ClientKey of the JSON object in the files
    /// </param>
    [System.Diagnostics.Conditional( "FEATURE_METRICS" )]
    public void AqcuireMetricsLockAndGetFiles( string clientKey )
    {
    }
    /// <summary>
    /// Deletes the files that were fetched by <see cref="AqcuireMetricsLockAndGetFiles"/> and then releases the lock.
    /// </summary>
    /// <param name="uploadFiles">this file list must be exactly the same as the one returned by <see cref="AqcuireMetricsLockAndGetFiles"/>. Otherwise nothing will be done.</param>
    [System.Diagnostics.Conditional( "FEATURE_METRICS" )]
    public void ClearRequestFilesFromMetricsCacheLock( IList<string> uploadFiles )
    {
    }
  }
}

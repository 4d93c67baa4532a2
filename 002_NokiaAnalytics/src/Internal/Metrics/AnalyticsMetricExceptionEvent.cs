using System;
using Nokia.Analytics.Internal.Metrics;
using Nokia.Analytics.Internal.Platform;
using Nokia.Analytics.Internal;

namespace Nokia.Analytics.Internal.Metrics
{
  /// <summary>
  /// This is a helper class to gather metric data for exception events.
  /// </summary>
  class AnalyticsMetricExceptionEvent : MetricEvent
  {
    /// <param name="ex">The exception that was thrown</param>
    public AnalyticsMetricExceptionEvent( Exception ex )
      : this( ex, null )
    { }
    /// <param name="ex">The exception that was thrown</param>
    /// <param name="parameters">Custom parameters that shall be associated with the exception</param>
    public AnalyticsMetricExceptionEvent( Exception ex, AnalyticsCustomParameters parameters )
      : base( MetricType.Error, parameters )
    {
      // The base constructor has already run by this point; a null exception still throws.
      if (null == ex)
      {
        throw new ArgumentNullException( "ex" );
      }
      CollectExceptionInformation( ex );
    }

    private void CollectExceptionInformation( Exception ex )
    {
      Parameters.Add( "aac.metrics.exception.type", ex.GetType().Name );
      if (!String.IsNullOrEmpty( ex.Message ))
        Parameters.Add( "aac.metrics.exception.message", ex.Message );
      if (!String.IsNullOrEmpty( ex.StackTrace ))
      {
        string[] stacktrace = ex.StackTrace.Split( new string[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries );
        // Keeps the first two lines only when there are more than two; with one or two lines it
        // keeps just the first. If the trace has only line breaks, the split is empty and indexing
        // throws.
        string strace = stacktrace.Length > 2 ? string.Format( "{0}{1}{2}", stacktrace[0], System.Environment.NewLine, stacktrace[1] ) : stacktrace[0];
        Parameters.Add( "aac.metrics.exception.stack", strace );
      }
    }
  }
}

namespace Nokia.Analytics.Internal.Metrics
{
  /// <summary>
  /// A metric type with a private copy of the client-type custom parameters only; other parameter
  /// types are dropped.
  /// </summary>
  internal class MetricEvent
  {
    /// <param name="metric">Metric type of the event</param>
    public MetricEvent( MetricType metric )
      : this( metric, null )
    { }
    /// <param name="metric">Metric type of the event</param>
    /// <param name="parameters">Parameters that shall be associated with a metric</param>
    public MetricEvent( MetricType metric, AnalyticsCustomParameters parameters )
    {
      MetricType = metric;
      Parameters = new AnalyticsCustomParameters();
      if (null != parameters)
      {
        Parameters.AppendData( parameters.ClientCustomParameterData, Enums.CustomParameterType.Client );
      }
    }
    public string ClientKey
    {
      get
      {
        // The cast throws if the stored value is not a string.
        string key = (string) Parameters["aac.metrics.domain.key"];
        if (string.IsNullOrEmpty( key ))
        {
          // Falls back to a placeholder key when the domain key is missing or empty.
          key = "YOUR_DEVELOPMENT_CLIENT_KEY";
        }
        return key;
      }
    }
    public MetricType MetricType { get; private set; }
    public AnalyticsCustomParameters Parameters { get; private set; }
    public JSONCCSMetrics MetricsConfiguration { get; set; }
  }

}

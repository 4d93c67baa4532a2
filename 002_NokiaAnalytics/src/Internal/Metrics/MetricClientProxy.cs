/*
 * Tags metric events with a snapshot of the client's identity and its over-the-air metrics
 * settings. The constructor copies the client info with Clone() and builds the metrics
 * configuration while holding the client data lock. Later tagging reads only these fields, never
 * the shared client data.
 */
using System;

using Nokia.Analytics.Internal.Communication;
using Nokia.Analytics.Internal.Core;
using Nokia.Analytics.Internal.Data.Client;
using Nokia.Analytics.Internal.Data.Framework;
using Nokia.Analytics.Internal.Logging;
using Nokia.Analytics.Internal.Utilities;

namespace Nokia.Analytics.Internal.Metrics
{
  /// <summary>
  /// Represents the proxy method for logging metrics data, which adds necessary client information.
  /// </summary>
  internal class MetricClientProxy
  {
    #region Fields

    private readonly ClientInfo clientInfo;
    private readonly MetricManager metrics;
    
    private JSONCCSMetrics metricsConfig;
    #endregion
    #region Constructor and Methods
    #region Constructor

    public MetricClientProxy(ClientData clientData)
    {
      this.metrics                   = HandleManager.Handle.Metrics;

      // The info and the raw over-the-air settings are read under one lock, so the snapshot pairs
      // values taken at the same moment.
      lock (clientData.Lock)
      {
        this.clientInfo              = clientData.Info.Clone();

        JSONCCSEnvelope clientConfigurationInformation = clientData.OverTheAirConfig.RawSettings;

        // Without raw settings metricsConfig stays null, and every event tagged later gets a null
        // MetricsConfiguration.
        if (clientConfigurationInformation != null)
        {
          this.metricsConfig         = new JSONCCSMetrics(clientConfigurationInformation.Metrics);
        }
      }
    }

    #endregion

    public void Save(bool tracingEnabled)
    {
    }

    public void Log(MetricEvent eventObject)
    {
    }

    private void InjectClientInformation(MetricEvent eventObject)
    {
      eventObject.Parameters.Add("aac.metrics.domain.key",     this.clientInfo.Key);
      eventObject.Parameters.Add("aac.metrics.domain.name",    this.clientInfo.Name);
      eventObject.Parameters.Add("aac.metrics.domain.version", this.clientInfo.Version);

      // For a middleware client the domain type parameter is left out entirely, so only key, name
      // and version are added.
      if (this.clientInfo.Type != ClientType.Middleware)   // Do not include type for middleware
      {
        eventObject.Parameters.Add("aac.metrics.domain.type",  ClientTypeUtils.ToString(this.clientInfo.Type));
      }

      eventObject.MetricsConfiguration = this.metricsConfig;
    }
    #endregion
  }
}

/*
 * Captures a client's identity and over-the-air metrics settings so that metric events can later
 * be stamped with them. The constructor takes the shared MetricManager from ApiInstanceManager and
 * reads the client data under its lock. It keeps a cloned ClientInfo and, when raw over-the-air
 * settings exist, a JSONCCSMetrics built from their Metrics section; otherwise metricsConfig stays
 * null.
 */
using Nokia.InAppAnalytics.Internal.API;
using Nokia.InAppAnalytics.Internal.Data.Client;
using Nokia.InAppAnalytics.Internal.Data.Framework;
using Nokia.InAppAnalytics.Internal.Utilities;

namespace Nokia.InAppAnalytics.Internal.Metrics {
    internal class MetricClientProxy {
        private readonly ClientInfo clientInfo;

        private readonly MetricManager metrics;
        private JSONCCSMetrics metricsConfig;

        public MetricClientProxy(ClientData clientData) {
            this.metrics = ApiInstanceManager.Handle.Metrics;
            // Holding the client lock means Info and OverTheAirConfig are read as one consistent
            // pair.
            lock(clientData.Lock) {
                this.clientInfo = clientData.Info.Clone();
                JSONCCSEnvelope overTheAirConfig = clientData.OverTheAirConfig.RawSettings;
                if(overTheAirConfig != null) {
                    this.metricsConfig = new JSONCCSMetrics(overTheAirConfig.Metrics);
                }
            }
        }

        public void Save() {
        }

        public void Log(MetricEvent eventObject) {
        }

        /// <summary>
        /// Adds four domain parameters (key, name, version, and the client type as a string) and
        /// attaches the captured configuration, which is null if no over-the-air settings existed
        /// when this proxy was built.
        /// </summary>
        private void InjectClientInformation(MetricEvent eventObject) {
            eventObject.Parameters.Add("aac.metrics.domain.key", this.clientInfo.Key);
            eventObject.Parameters.Add("aac.metrics.domain.name", this.clientInfo.Name);
            eventObject.Parameters.Add("aac.metrics.domain.version", this.clientInfo.Version);
            eventObject.Parameters.Add("aac.metrics.domain.type", ClientTypeUtils.ToString(this.clientInfo.Type));
            eventObject.MetricsConfiguration = this.metricsConfig;
        }
    }
}

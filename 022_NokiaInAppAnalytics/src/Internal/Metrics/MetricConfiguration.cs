using Nokia.InAppAnalytics.Internal.Data.Client;
using Nokia.InAppAnalytics.Internal.Storage;
using Nokia.InAppAnalytics.Internal.Utilities;

namespace Nokia.InAppAnalytics.Internal.Metrics {
    /// <summary>
    /// Holds the active metrics configuration. It starts from stored settings, falls back to
    /// all-disabled defaults, and is replaced by server settings in Save.
    /// </summary>
    internal class MetricConfiguration {
        private readonly MetricStoreProxy storeProxy;
        private JSONCCSMetrics metricsConfiguration;

        private readonly object locker = new object();

        public MetricConfiguration(MetricStoreProxy storeProxy) {
            this.storeProxy = storeProxy;
            this.metricsConfiguration = AnalyticsMetricsSettingsStore.LoadSettings();
            if(this.metricsConfiguration == null) {
                this.metricsConfiguration = GetHardCodedDefaultMetricsConfig();
            }
        }

        /// <summary>
        /// Returns if an event is allowed to be written to a log.  This is determined using a metric
        /// event's MetricType as well as the overall configuration on the device.
        /// </summary>
        /// <param name="metricEvent">the metric event</param>
        /// <returns>true if the event is to be written, false if it's to be thrown out</returns>
        public bool IsLoggingAllowed(MetricEvent metricEvent) {
            bool isAllowed = false;

            // Events carrying the metrics client key skip the configuration and use the per-type
            // rule in MetricUtils.
            bool isMetricEventForMetrics = MetricUtils.IsMetrics(metricEvent.ClientKey);
            if(isMetricEventForMetrics) {
                isAllowed = MetricUtils.CanLogForMetricsItself(metricEvent);
            } else {
                // Throws for a MetricType with no category, before locker is taken.
                string metricCategory = MetricUtils.GetMetricCategory(metricEvent.MetricType);
                lock(locker) {
                    switch(metricCategory) {
                        case "aac.metrics.communication":
                            // Order of precedence: the event's own setting, then this
                            // configuration, then DefaultInstance, then false. The event's
                            // MetricsConfiguration may be null here.
                            isAllowed = metricEvent.MetricsConfiguration?.CommunicationMetricsEnabled ?? metricsConfiguration.CommunicationMetricsEnabled ??
                                        JSONCCSMetrics.DefaultInstance.CommunicationMetricsEnabled.GetValueOrDefault();
                            break;

                        case "aac.metrics.data.management":
                            isAllowed = metricEvent.MetricsConfiguration?.DataManagementMetricsEnabled ?? metricsConfiguration.DataManagementMetricsEnabled ??
                                        JSONCCSMetrics.DefaultInstance.DataManagementMetricsEnabled.GetValueOrDefault();
                            break;

                        case "aac.metrics.error":
                            isAllowed = metricEvent.MetricsConfiguration?.ErrorMetricsEnabled ?? metricsConfiguration.ErrorMetricsEnabled ??
                                        JSONCCSMetrics.DefaultInstance.ErrorMetricsEnabled.GetValueOrDefault();
                            break;
                    }
                }
            }
            return isAllowed;
        }

        public void Save(Analytics analytics) {
            JSONCCSMetrics serverMetrics = null;
            ClientData clientData = analytics.Data.ClientSpecificData;
            lock(clientData.Lock) {
                ClientDataOverTheAirConfig clientDataOTAConfig = clientData.OverTheAirConfig;
                // Server metrics are taken only once no further config request is needed. Until
                // then the current configuration stays.
                if(!clientDataOTAConfig.IsConfigRequestNeeded) {
                    serverMetrics = clientDataOTAConfig.RawSettings.Metrics;
                    storeProxy.SaveOverTheAirConfig(serverMetrics);
                }
            }

            // Note: we want to get the server settings placed in localSettings
            if(serverMetrics != null) {
                // A null Metrics section leaves the current configuration in place. The whole
                // object is swapped under locker, so IsLoggingAllowed sees either the old one or
                // the new one.
                lock(locker) {
                    this.metricsConfiguration = serverMetrics;
                }
            }
        }

        #region private methods

        /// <summary>
        /// Every category is off. Because these values are non-null, DefaultInstance is reached
        /// only when a stored or server configuration leaves a field null.
        /// </summary>
        private static JSONCCSMetrics GetHardCodedDefaultMetricsConfig() {
            return new JSONCCSMetrics {
                                          ErrorMetricsEnabled = false,
                                          CommunicationMetricsEnabled = false,
                                          DataManagementMetricsEnabled = false
                                      };
        }

        #endregion
    }
}

/*
 * Static helpers that classify metric types, convert them to and from their dotted string names,
 * and build MetricEvent objects for cache purges, cache writes or overflows, queue purges and
 * communication failures. The Prepare methods return null when the count they report is zero or
 * less, so callers must allow for a null event. The three public cache write overloads all reduce
 * to a list of JSON events and end in the private overload, which does the counting.
 */
using System;
using System.Collections.Generic;
using Nokia.InAppAnalytics.Internal.Utilities;

namespace Nokia.InAppAnalytics.Internal.Metrics {
    internal static class MetricUtils {
        /// <summary>
        /// Passes Middleware as the type, so the result depends only on the key comparison.
        /// </summary>
        public static bool IsMetrics(string key) {
            bool isMetrics = IsMetrics(ClientType.Middleware, key);
            return isMetrics;
        }

        /// <summary>
        /// Requires both the Middleware type and a case-insensitive ordinal match on the key. A
        /// null key compares as unequal and yields false.
        /// </summary>
        public static bool IsMetrics(ClientType type, string key) {
            return (type == ClientType.Middleware) &&
                   (String.Compare(key, "METRICS_CLIENT_KEY_PLACEHOLDER", StringComparison.OrdinalIgnoreCase) == 0);
        }

        /// <summary>
        /// For events from the metrics client itself, CacheWrite and QueuePurge are refused and
        /// every other type is allowed.
        /// </summary>
        public static bool CanLogForMetricsItself(MetricEvent eventObject) {
            bool ableToLog = false;
            switch(eventObject.MetricType) {
                case MetricType.CacheWrite:
                case MetricType.QueuePurge:
                    ableToLog = false;
                    break;
                default:
                    ableToLog = true;
                    break;
            }
            return ableToLog;
        }

        /// <summary>
        /// Groups types into the three categories that MetricConfiguration switches on. Any type
        /// not listed here throws, so adding a MetricType requires a case here.
        /// </summary>
        public static string GetMetricCategory(MetricType metric) {
            switch(metric) {
                case MetricType.IntakeError:
                case MetricType.ConfigurationError:
                    return "aac.metrics.communication";

                case MetricType.DataTruncation:
                case MetricType.CacheOverflow:
                case MetricType.CacheWrite:
                case MetricType.CachePurge:
                case MetricType.QueuePurge:
                    return "aac.metrics.data.management";

                case MetricType.Error:
                    return "aac.metrics.error";

                default:
                    throw new Exception("Invalid metric type");
            }
        }

        /// <summary>
        /// Each type maps to a distinct name, and GetMetricByNameName maps each name back. Error's
        /// name is the same string as its category.
        /// </summary>
        public static string GetMetricName(MetricType metric) {
            switch(metric) {
                case MetricType.IntakeError:
                    return "aac.metrics.communication.intake.error";
                case MetricType.ConfigurationError:
                    return "aac.metrics.communication.ota_config.error";

                case MetricType.DataTruncation:
                    return "aac.metrics.data.management.truncation";
                case MetricType.CacheOverflow:
                    return "aac.metrics.data.management.cache.overflow";
                case MetricType.CacheWrite:
                    return "aac.metrics.data.management.cache.write";
                case MetricType.CachePurge:
                    return "aac.metrics.data.management.cache.purge";
                case MetricType.QueuePurge:
                    return "aac.metrics.data.management.queue.purge";

                case MetricType.Error:
                    return "aac.metrics.error";

                default:
                    throw new Exception("Invalid metric type");
            }
        }

        /// <summary>
        /// Inverse of GetMetricName. The switch is case-sensitive, unlike IsMetrics, and any
        /// unknown string, including null, throws.
        /// </summary>
        public static MetricType GetMetricByNameName(string metric) {
            switch(metric) {
                case "aac.metrics.communication.intake.error":
                    return MetricType.IntakeError;

                case "aac.metrics.communication.ota_config.error":
                    return MetricType.ConfigurationError;

                case "aac.metrics.data.management.truncation":
                    return MetricType.DataTruncation;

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

        /// <summary>
        /// Example: 3 purged files gives a CachePurge event with count.deleted.files = 3. A count
        /// of 0 or less gives null.
        /// </summary>
        public static MetricEvent PrepareCachePurgeMetric(int numberOfFilesPurged) {
            MetricEvent eventData = null;
            if(numberOfFilesPurged > 0) {
                var customParams = new AnalyticsCustomParameters();
                customParams["aac.metrics.count.deleted.files"] = numberOfFilesPurged;
                eventData = new MetricEvent(MetricType.CachePurge, customParams);
            }
            return eventData;
        }

        /// <summary>
        /// Wraps one AnalyticsEventData as a JSON event, copying its combined custom parameters,
        /// name, screen name and internal type cast to int, so it can be counted like a cached
        /// bundle.
        /// </summary>
        public static MetricEvent PrepareCacheWriteOrOverflowMetric(AnalyticsEventData eventObject, MetricType metricType) {
            var jsonEvent = new JSONAnalyticsEvent {
                                                       CustomParameters = eventObject.Parameters.CombinedCustomParameterData,
                                                       EventName = eventObject.EventName,
                                                       EventType = (int)eventObject.InternalEventType,
                                                       ScreenName = eventObject.ScreenName
                                                   };
            return PrepareCacheWriteOrOverflowMetric(jsonEvent, metricType);
        }

        public static MetricEvent PrepareCacheWriteOrOverflowMetric(JSONAnalyticsEvent eventObject, MetricType metricType) {
            // The one-element array serves as the IList for the private overload.
            return PrepareCacheWriteOrOverflowMetric((new[] {eventObject}), metricType);
        }

        public static MetricEvent PrepareCacheWriteOrOverflowMetric(JSONAnalytics events, MetricType metricType) {
            // Only the envelope's Events are counted. Counters in the same bundle do not affect
            // the metric.
            return PrepareCacheWriteOrOverflowMetric(events.Envelope.Events, metricType);
        }

        /// <summary>
        /// Example: 5 purged events gives a QueuePurge event with count.events = 5. A count of 0 or
        /// less gives null.
        /// </summary>
        public static MetricEvent PrepareQueuePurgeMetric(int purgedEventCount) {
            MetricEvent eventData = null;
            if(purgedEventCount > 0) {
                var customParams = new AnalyticsCustomParameters();
                customParams["aac.metrics.count.events"] = purgedEventCount;
                eventData = new MetricEvent(MetricType.QueuePurge, customParams);
            }
            return eventData;
        }

        public static MetricEvent PrepareCommunicationMetric(string statusMessage, DateTime startTime) {
            var customParams = new AnalyticsCustomParameters();
            // A null or empty status message is replaced by the unknown-reason key, so the failure
            // reason parameter is always set.
            customParams["aac.metrics.failure.reason"] = String.IsNullOrEmpty(statusMessage)
                                                             ? "aac.metrics.failure.reason.unknown"
                                                             : statusMessage;
            // Always creates a ConfigurationError event, regardless of the status message.
            var eventData = new MetricEvent(MetricType.ConfigurationError, customParams);

            return eventData;
        }

        #region  private methods

        /// <summary>
        /// Example: two events carrying 3 and 0 custom parameters give count.events = 2 and
        /// count.customparameters = 3. If the total is 0, the custom parameter count is left out.
        /// An empty list returns null.
        /// </summary>
        private static MetricEvent PrepareCacheWriteOrOverflowMetric(IList<JSONAnalyticsEvent> events, MetricType metricType) {
            MetricEvent eventData = null;
            int eventCount = events.Count;
            if(eventCount > 0) {
                int numberOfCustomParameters = 0;
                foreach(var item in events) {
                    numberOfCustomParameters += item.CustomParameters.Count;
                }
                var customParams = new AnalyticsCustomParameters();
                customParams["aac.metrics.count.events"] = eventCount;
                if(numberOfCustomParameters > 0)
                    customParams["aac.metrics.count.customparameters"] = numberOfCustomParameters;

                eventData = new MetricEvent(metricType, customParams);
            }
            return eventData;
        }

        #endregion
    }
}

/*
 * Describes one in-app metric to be logged: a metric type plus a parameter container owned by the
 * event, from which the client key is read. The exception subtype always uses MetricType.Error
 * and, at construction, adds the exception's type name, message and the top of its stack trace to
 * those parameters.
 */
using System;
using System.Collections.Generic;

using Nokia.InAppAnalytics.Internal;
using Nokia.InAppAnalytics.Internal.Enums;

namespace Nokia.InAppAnalytics.Internal.Metrics
{
    /// <summary>
    /// Class to be used for logging in-app metrics.
    /// </summary>
    internal class MetricEvent
    {
        /// <summary>
        /// Passing null means the event starts with an empty parameter container.
        /// </summary>
        public MetricEvent(MetricType metric) : this(metric, null) {}

        public MetricEvent(MetricType metric, AnalyticsCustomParameters parameters)
		{
            this.MetricType = metric;
            // A new container is created for every event, and the caller's client data is appended
            // into it as client-type parameters, so parameters added later are written to this
            // container and not to the caller's object.
            Parameters = new AnalyticsCustomParameters();
            if(parameters != null)
            {
                Parameters.AppendData(parameters.ClientCustomParameterData, CustomParameterType.Client);
            }
		}

        /// <summary>
        /// Key that client has configured (metric events).
        /// 
        /// If not defined, will get Concourse key.
        /// </summary>
        public string ClientKey { get {
            // Falls back to a fixed constant key when the parameter is missing or empty.
            string key = (string)Parameters["aac.metrics.domain.key"];
            if(string.IsNullOrEmpty(key))
            {
                key = "METRICS_APP_KEY_PLACEHOLDER";
            }
            return key;
        } } 
        
        public MetricType MetricType { get; private set; }

        public AnalyticsCustomParameters Parameters { get; private set; }

        public JSONCCSMetrics MetricsConfiguration { get; set; }

    }

    internal class AnalyticsMetricExceptionEvent : MetricEvent
    {
        public AnalyticsMetricExceptionEvent(Exception ex) : this(ex, null) {}

        public AnalyticsMetricExceptionEvent(Exception ex, AnalyticsCustomParameters parameters) : base(MetricType.Error, parameters)
        {
            // This check runs only after the base constructor has already built the parameter
            // container.
            if(ex == null)
            {
                throw new ArgumentNullException("ex");
            }
            CollectExceptionInformation(ex);
        }

        private void CollectExceptionInformation(Exception ex)
        {
            Parameters.Add("aac.metrics.exception.type", ex.GetType().Name);
            if(!string.IsNullOrEmpty(ex.Message))
            {
                Parameters.Add("aac.metrics.exception.message", ex.Message);
            }
            if(!string.IsNullOrEmpty(ex.StackTrace))
            {
                // Stack trace is too long, so send only the topmost lines. That will populate some useful files names for us.
                string[] lines = ex.StackTrace.Split(new[] {Environment.NewLine}, StringSplitOptions.RemoveEmptyEntries);
                string trimmedStack = lines.Length > 2 ? string.Format("{0}{1}{2}", lines[0], Environment.NewLine, lines[1]) : lines[0];
                Parameters.Add("aac.metrics.exception.stack", trimmedStack);
            }
        }
    }
}

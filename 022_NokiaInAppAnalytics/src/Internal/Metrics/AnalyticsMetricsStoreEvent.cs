using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Nokia.InAppAnalytics.Internal.Data;

namespace Nokia.InAppAnalytics.Internal.Metrics
{
    /// <summary>
    /// Helper class for storing metric events before actual submission.
    /// </summary>
    [DataContract]
    internal class AnalyticsMetricsStoreEvent
    {
		/// <summary>
		/// Only for serializer.
		/// </summary>
		public AnalyticsMetricsStoreEvent() : this("_UNKNOWN_", MetricType.None, new Dictionary<string, object>()) { }

        /// <summary>
        /// Constructor.
        /// 
        /// Note that parameters will be inserted as a copy, not as a reference.
        /// </summary>
        /// <param name="clientKey">Client application domain key</param>
        /// <param name="metric"></param>
        /// <param name="parameters"></param>
        public AnalyticsMetricsStoreEvent(string clientKey, MetricType metric, AnalyticsCustomParameters parameters)
            : this(clientKey, metric, parameters.ClientCustomParameterData) { }

        /// <summary>
        /// Both checks run before any state is set, so a failing call leaves no half-built event.
        /// The dictionary is copied, so the caller's later changes do not reach the stored event.
        /// </summary>
        private AnalyticsMetricsStoreEvent(string clientKey, MetricType metric, Dictionary<string, object> parameters)
		{
			if(parameters == null)
			{
				throw new ArgumentNullException("parameters");
			}
            if(string.IsNullOrEmpty(clientKey))
            {
                throw new ArgumentNullException("clientKey");
            }

			this.Metric = metric;
            this.ClientKey = clientKey;
			this.CustomParameters = new Dictionary<string, object>(parameters);
			// A new event counts as one occurrence.
			this.Count = 1;
		}

		/// <summary>
		/// Metric type for logger.
		/// </summary>
        [DataMember]
		public MetricType Metric { get; set; }

		/// <summary>
		/// Analytics hub application key for group the metrics.
		/// </summary>
        [DataMember]
        public string ClientKey { get; set; }

		/// <summary>
		/// Count of logged.
		/// </summary>
        [DataMember]
		public int Count { get; set; }

		/// <summary>
		/// Dictionary for storage.
		/// </summary>
        [DataMember]
		public Dictionary<string, object> CustomParameters { get; set; }
	}
}

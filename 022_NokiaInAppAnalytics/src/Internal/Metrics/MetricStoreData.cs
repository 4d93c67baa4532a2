using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Nokia.InAppAnalytics.Internal.Metrics
{
	/// <summary>
	/// Base class for unsent metric instances
	/// </summary>
    [DataContract]
    internal class MetricStoreData
    {
		/// <summary>
		/// The list starts empty rather than null, so an empty store can be added to at once.
		/// </summary>
		public MetricStoreData()
		{
			this.StoredEvents = new List<AnalyticsMetricsStoreEvent>();
		}


		/// <summary>
		/// Stored metrics instances.
		/// </summary>
        [DataMember]
		public List<AnalyticsMetricsStoreEvent> StoredEvents { get; set; }
	}
}

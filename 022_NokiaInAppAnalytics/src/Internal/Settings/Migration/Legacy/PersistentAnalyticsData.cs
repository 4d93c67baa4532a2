using System;
using System.Runtime.Serialization;

namespace InAppAnalytics
{
    /// <summary>
    /// Settings the 1.1 to 2.1 releases kept under "analytics-data-persistent"; read once by the
    /// migration steps of those versions.
    /// </summary>
    [DataContract]
    public class PersistentAnalyticsData
    {
        [DataMember]
        public bool LoggingEnabled { get; set; }

        [DataMember]
        public string AppLang { get; set; }

        [DataMember]
        public int MaxBundlesInCache { get; set; }

        [DataMember]
        public int MaximumBundlesInCache { get; set; }

        [DataMember]
        public int MinimumBundleSize { get; set; }

        [DataMember]
        public bool OptedInFromRunningSession { get; set; }

        [DataMember]
        public bool AnonymousMode { get; set; }

        [DataMember]
        public DateTime NextAllowedBackendRequestTime { get; set; }
    }
}

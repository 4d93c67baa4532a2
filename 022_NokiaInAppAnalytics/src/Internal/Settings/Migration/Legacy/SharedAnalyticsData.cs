using System.Runtime.Serialization;

namespace InAppAnalytics
{
    /// <summary>
    /// Settings the 1.0 releases kept under "analytics-data-shared"; read once by Migrate101.
    /// </summary>
    [DataContract]
    public class SharedAnalyticsData
    {
        [DataMember]
        public bool LoggingEnabled { get; set; }

        [DataMember]
        public int MaxBundlesInCache { get; set; }
    }
}

using System.Runtime.Serialization;

namespace Nokia.InAppAnalytics
{
    [DataContract()]
    class JSONCCSStorage
    {
        /* Constructor */
        
        public JSONCCSStorage() // constructor
        {
            // Both sizes default to -1 KB and the sending interval to 0 minutes. Code reading
            // these must expect the negative default.
            MinimumBundleSize = -1;
            MinimumSendingInterval = 0;
            MaximumCacheSize = -1;
        }

        /// <summary>
        /// Should be used by our SDK to limit the upload bundle size
        /// Maximum Size in KB of a data bundle that is uploaded by the SDK to InApp analytics in a single session
        /// </summary>
        [DataMember(Name = "minBundleSize")]
        public int MinimumBundleSize{ get; set; }

        /// <summary>
        /// Minimum duration of time in minutes between any two subsequent successful uploads of location data to InApp analytics by the SDK
        /// </summary>
        [DataMember(Name = "minSendingInterval")]
        public int MinimumSendingInterval { get; set; }

        /// <summary>
        /// Amount of log data (in KB) that can be stored on the device.
        /// </summary>
        [DataMember(Name = "maxCacheSize")]
        public int MaximumCacheSize { get; set; }
    }
}

using System;
using System.Runtime.Serialization;

namespace Nokia.InAppAnalytics
{
    [DataContract()]
    class JSONCCSServer
    {
        /// <summary>
        /// Initialized Server JSON Data
        /// </summary>
        public JSONCCSServer() // constructor
        {
            // Empty strings rather than null, so a default section can be read without null
            // checks.
            URL = string.Empty;
            Version = string.Empty;
            // 2880 minutes is 48 hours before the next sync.
            Expiration = 2880;
        }

        /// <summary>
        /// The URL of the server in the synchronous JSON exchange with the SDK.
        /// </summary>
        [DataMember(Name = "uri")]
        public string URL { get; set; }

        /// <summary>
        /// The version of the server protocol.
        /// </summary>
        [DataMember(Name = "version")]
        public string Version { get; set; }

        /// <summary>
        /// The time in minutes the CCS JSON data is still valid until the client should perform the next sync
        /// </summary>
        [DataMember(Name = "expiration")]
        public int Expiration { get; set; }

        
    }
}

using System;
using System.Linq;
using System.Runtime.Serialization;

namespace Nokia.InAppAnalytics
{
    [DataContract()]
    class JSONCCSLogging
    {
        /// <summary>
        /// Initialized Logging JSON Data
        /// </summary>
        public JSONCCSLogging() // constructor
        {
            DisableLocation = false;
            AlwaysAnonymous = false;
            // Defaults to a cap of 1 until the server sends its own value.
            FrequencyCapping = 1;
            // Goes through the setter, so PolicyName starts as "Raw".
            Policy = LoggingPolicies.Raw;
        }

        /// <summary>
        /// Disables the collection of the devices location in all future sessions
        /// </summary>
        [DataMember(Name = "disableLocation")]
        public bool DisableLocation { get; set; }


        /// <summary>
        /// Uses ano_ paths for all data collection in all future sessions
        /// </summary>
        [DataMember(Name = "alwaysAnonymous")]
        public bool AlwaysAnonymous { get; set; }

        /// <summary>
        /// Prevents data from being uploaded by the SDK more than a certain number of times per day.
        /// </summary>
        [DataMember(Name = "frequencyCapping")]
        public int FrequencyCapping { get; set; }


        /// <summary>
        /// An enum value that represent LoggingPolicy
        /// </summary>
        [IgnoreDataMember] // We cannot serialize enum
        public LoggingPolicies Policy { 
            get {
                // Null or empty covers a missing "type" key.
                if (string.IsNullOrEmpty(PolicyName))
                {
                    // we defaut to RAW loging if the entry is not part of the config
                    return LoggingPolicies.Raw;
                }
                // Parsing ignores case, so "counters" gives Counters. Numeric strings also parse,
                // e.g. "2" gives Counters. Any other name makes Enum.Parse throw out of this
                // getter.
                return (LoggingPolicies)Enum.Parse(typeof(LoggingPolicies), PolicyName, true); } 
            // Stores the enum name, so PolicyName stays the only serialized form of the policy.
            set { PolicyName = value.ToString(); }
        }

        /// <summary>
        /// The string name version of the policy
        /// </summary>
        [DataMember(Name = "type")]
        public string PolicyName { get; set; }


        /// <summary>
        /// Specifies the type of data that the SDK will log in all sessions until the next metadata sync with the server.
        /// </summary>
        public enum LoggingPolicies { Raw = 1, Counters, Both };
    }
}

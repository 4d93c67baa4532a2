// Stand-in for the analytics backend (configuration service and collector) that 002 and 022 upload to.
using System;
using Newtonsoft.Json.Linq;

namespace AnalyticsCollector
{
    /// <summary>
    /// One upload as received: the JSON envelope the library sent (header "h", common fields "c",
    /// events "b", counters "n") and what the collector read from it.
    /// </summary>
    public sealed class ReceivedBatch
    {
        public ReceivedBatch(string json, bool wasCompressed)
        {
            Json = json;
            WasCompressed = wasCompressed;
            Received = DateTime.UtcNow;
            JObject envelope = (JObject)JObject.Parse(json)["e"] ?? new JObject();
            Envelope = envelope;
            JArray events = envelope["b"] as JArray;
            EventCount = events == null ? 0 : events.Count;
            JObject header = envelope["h"] as JObject;
            ClientKey = header == null ? null : (string)header["ak"];
        }

        public string Json { get; private set; }

        public JObject Envelope { get; private set; }

        public bool WasCompressed { get; private set; }

        public DateTime Received { get; private set; }

        public int EventCount { get; private set; }

        public string ClientKey { get; private set; }

        /// <summary>
        /// The event names ("ev") of the batch, in the order sent.
        /// </summary>
        public string[] EventNames
        {
            get
            {
                JArray events = Envelope["b"] as JArray;
                if (events == null)
                {
                    return new string[0];
                }
                string[] names = new string[events.Count];
                for (int i = 0; i < names.Length; i++)
                {
                    names[i] = (string)events[i]["ev"];
                }
                return names;
            }
        }
    }
}

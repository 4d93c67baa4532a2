/*
 * One client log entry, with ToJToken turning it into a JSON object.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using Newtonsoft.Json.Linq;

namespace Nokia.Music.Private.Types.ClientLogs
{
    public class ClientLogItem
    {
        public string Client { get; set; }

        public string Version { get; set; }

        public ClientLogSeverity Severity { get; set; }

        public string Category { get; set; }

        public string Message { get; set; }

        public string StackTrace { get; set; }

        public Dictionary<string, string> Context { get; set; }

        public DateTime Date { get; set; } // Datetime

        internal JToken ToJToken()
        {
            var item = new JObject();
            item.Add(new JProperty("client", this.Client));
            // The version is written under the key "instance".
            item.Add(new JProperty("instance", this.Version));
            // The severity goes out as its enum name in lower case.
            item.Add(new JProperty("severity", this.Severity.ToString().ToLowerInvariant()));
            item.Add(new JProperty("category", this.Category));
            item.Add(new JProperty("message", this.Message));
            // The date is converted to UTC first, so the fixed "+0000" suffix holds. A local 10:00
            // at UTC+2, for example, is written as 08:00.
            item.Add(new JProperty("datetime", this.Date.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss+0000", CultureInfo.InvariantCulture)));

            // The stack and context keys are left out entirely when there is nothing to send,
            // rather than written as null or empty.
            if (this.StackTrace != null)
            {
                item.Add(new JProperty("stack", this.StackTrace));
            }

            if (this.Context != null && this.Context.Count > 0)
            {
                var context = new JObject();
                foreach (var kvp in this.Context)
                {
                    // The keys come from a Dictionary and are therefore unique, so JObject.Add
                    // meets no duplicate.
                    context.Add(new JProperty(kvp.Key, kvp.Value));
                }
                item.Add(new JProperty("context", context));
            }

            return item;
        }
    }
}

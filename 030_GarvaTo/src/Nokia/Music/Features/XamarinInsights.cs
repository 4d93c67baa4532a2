/*
 * Static holder for analytics reporting settings: a constant API key, a process-wide SendLogs flag
 * that starts as true, and Track and Identify entry points for named events and user identity.
 */
using System.Collections.Generic;

namespace Nokia.Music.Features
{
    public static class XamarinInsights
    {
        /// <summary>
        /// Static, so one change affects every caller.
        /// </summary>
        private static bool _sendLogs = true;
        public static string ApiKey
        {
            get
            {
                return "YOUR_XAMARIN_INSIGHTS_API_KEY";
            }
        }

        public static bool SendLogs
        {
            get
            {
                return _sendLogs;
            }

            set
            {
                _sendLogs = value;
            }
        }

        /// <param name="trackIdentifier">event name</param>
        /// <param name="table">event parameters</param>
        public static void Track(string trackIdentifier, IDictionary<string, string> table = null)
        {
        }

        public static void Identify(string uid, string key, string value)
        {
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Nokia.Noa.Sdk.Utilities.NAC
{
    /// <summary>
    /// Usage logging of the SDK (the "NAC" events: api_*, use_*, ser_* keys with optional details).
    /// Events are kept per session: a session starts with StartSession, is active between Activate
    /// (SDK screen shown) and Deactivate (screen left), and each event is written to the SDK log.
    /// </summary>
    internal static class NacLogger
    {
        private static readonly object SyncRoot = new object();
        private static readonly List<KeyValuePair<string, string>> SessionEvents = new List<KeyValuePair<string, string>>();
        private static readonly Dictionary<string, int> EventCounts = new Dictionary<string, int>();
        private static bool _initialized;
        private static DateTime _sessionStart;
        private static int _activeScreens;

        /// <summary>True once InitializeNokiaAnalytics has run.</summary>
        internal static bool IsInitialized { get { return _initialized; } }

        /// <summary>True while an SDK screen is shown (between Activate and Deactivate).</summary>
        internal static bool IsActive { get { lock (SyncRoot) { return _activeScreens > 0; } } }

        internal static void InitializeNokiaAnalytics()
        {
            lock (SyncRoot)
            {
                _initialized = true;
            }
        }

        /// <summary>Starts a new logging session; the events of the previous session are dropped.</summary>
        internal static void StartSession()
        {
            lock (SyncRoot)
            {
                SessionEvents.Clear();
                EventCounts.Clear();
                _sessionStart = DateTime.UtcNow;
            }
        }

        internal static void Activate()
        {
            lock (SyncRoot)
            {
                _activeScreens++;
            }
            Log("use_act", null);
        }

        internal static void Deactivate()
        {
            Log("use_deact", null);
            lock (SyncRoot)
            {
                if (_activeScreens > 0)
                {
                    _activeScreens--;
                }
            }
        }

        /// <summary>The name a screen is logged under: the control's class name.</summary>
        internal static string GetScreenName(object screen)
        {
            return screen == null ? string.Empty : screen.GetType().Name;
        }

        /// <summary>Records one event with its details (null for none).</summary>
        internal static void Log(string eventKey, Dictionary<string, string> details = null)
        {
            if (string.IsNullOrEmpty(eventKey))
            {
                return;
            }

            string detailText = details == null || details.Count == 0
                ? string.Empty
                : string.Join(";", details.Select(d => d.Key + "=" + d.Value));

            lock (SyncRoot)
            {
                SessionEvents.Add(new KeyValuePair<string, string>(eventKey, detailText));
                int count;
                EventCounts.TryGetValue(eventKey, out count);
                EventCounts[eventKey] = count + 1;
            }

            Logger.Log(typeof(NacLogger), "NAC " + eventKey + (detailText.Length > 0 ? " " + detailText : string.Empty));
        }

        /// <summary>How often an event was logged in the current session.</summary>
        internal static int CountOf(string eventKey)
        {
            lock (SyncRoot)
            {
                int count;
                return EventCounts.TryGetValue(eventKey, out count) ? count : 0;
            }
        }
    }
}

/*
 * Records analytics events into the isolated-storage application settings under keys that begin
 * with the prefix below, rather than passing them on. Each event is keyed by its hash code, and
 * its name, view and every custom property are stored as separate entries before the settings are
 * saved. Navigation events keep one URI for each source.
 */
namespace Nokia.Media.MusicClient.Models.Analytics
{
    using System;
    using System.IO.IsolatedStorage;
    using Nokia.Service.Analytics;

    public class BddAnalytics : IAnalyticsCollector
    {
        private const string KeyPrefix = "Analytics.";

        public bool IsInitialised { get; private set; }

        public bool LoggingEnabled { get; set; }

        public LogLevel RecordingLevel { get; set; }

        public void Initialise()
        {
            return;
        }

        public void LogEvent(IAnalyticsLogEvent analyticsLogEvent)
        {
            // Keying by hash code means that two events with equal hash codes overwrite each
            // other's entries.
            WriteLogEvent(analyticsLogEvent.GetHashCode().ToString(), analyticsLogEvent);
        }

        public void LogNavigationEvent(Uri navigationUri, string src)
        {
            var appSettings = IsolatedStorageSettings.ApplicationSettings;
            var key = KeyPrefix + "Navigation." + src;
            // A later navigation from the same source replaces the earlier entry.
            appSettings[key] = navigationUri;
        }

        public void LogSingleApplicationLifetimeEvent(IAnalyticsLogEvent analyticsLogEvent)
        {
            WriteLogEvent(analyticsLogEvent.GetHashCode().ToString(), analyticsLogEvent);
        }

        private static void WriteLogEvent(string name, IAnalyticsLogEvent logEvent)
        {
            var appSettings = IsolatedStorageSettings.ApplicationSettings;
            var keyPrefix = KeyPrefix + name;
            appSettings[keyPrefix + ".Name"] = logEvent.EventName;
            appSettings[keyPrefix + ".View"] = logEvent.ViewName;
            foreach (var extra in logEvent.CustomProperties)
            {
                appSettings[keyPrefix + "." + extra.Key] = extra.Value;
            }

            appSettings.Save();
        }
    }
}

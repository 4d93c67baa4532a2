/*
 * Static helpers for settings migration: one stores the version just reached in the persistent
 * global data and saves it, and the others wipe stored analytics settings and tombstone data. The
 * removal helpers swallow every exception, so a failed wipe does not reach the caller. Both
 * settings helpers act on one PlatformSettings instance created with the class.
 */
using System;
using System.Collections.Generic;
using Nokia.Analytics.Internal.Data;
using Nokia.Analytics.Internal.Platform;
using Nokia.Analytics.Internal.Storage;

namespace Nokia.Analytics.Internal.Settings.Migration.Framework
{
    internal static class MigrationTools
    {
        /// <summary>
        /// A single instance is shared by every call; the key scan, removals and Save in
        /// RemoveAllAnalyticsSettings all act on it.
        /// </summary>
        private static readonly PlatformSettings TheApplicationSettings = new PlatformSettings();

        /// <summary>
        /// Sets the newly upgraded version on the analytics setting, so we don't try to
        /// upgrade again until the version changes.
        /// </summary>
        public static void UpdateAnalyticsVersion(Version version)
        {
            // Stored as text; a Version of 2.1.0 becomes "2.1.0", which MigrationManager later
            // parses back to decide whether migration is needed.
            DataManager.ProcessGlobalData.Persistent.AnalyticsVersion = version.ToString();
            AnalyticsSettingsStore.SaveGlobalSettings();
        }

        public static void RemoveAllAnalyticsSettings()
        {
            try
            {
                // Matching keys are gathered first and removed in a second loop, so Settings is
                // not changed while it is being enumerated.
                var allAnalyticsSettings = new List<string>();
                foreach (var setting in TheApplicationSettings.Settings)
                {
                    if (setting.Key.StartsWith("analytics-"))
                    {
                        allAnalyticsSettings.Add(setting.Key);
                    }
                }

                // Save runs only when something matched, while the store purge below runs either
                // way.
                if (allAnalyticsSettings.Count > 0)
                {
                    foreach (var name in allAnalyticsSettings)
                    {
                        if (TheApplicationSettings.Contains(name))
                        {
                            TheApplicationSettings.Remove(name);
                        }
                    }

                    TheApplicationSettings.Save();
                }

                AnalyticsSettingsStore.PurgeAll();
            }
            catch (Exception)
            {
            }
        }

        public static void RemoveAllTombstoneData()
        {
            try
            {
                AnalyticsTombstoneStore.PurgeAll();
            }
            catch (Exception)
            {
            }
        }
    }
}

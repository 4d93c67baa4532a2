/*
 * Carries the 1.1/1.2 persistent-data object into the current store. Consent status and
 * application language are written to the global data and saved under the global lock. The bundle
 * cache limit is parked in a ClientData on MigrationManager, which MigrateAnyPendingAppData later
 * copies into the real application client. The data files and all analytics settings are then
 * deleted and a fixed upgrade message is set.
 */
using Nokia.InAppAnalytics.Internal.Data;
using Nokia.InAppAnalytics.Internal.Data.Client;
using Nokia.InAppAnalytics.Internal.Data.Framework;
using Nokia.InAppAnalytics.Internal.Logging;
using Nokia.InAppAnalytics.Internal.Settings.Migration.Framework;
using Nokia.InAppAnalytics.Internal.Storage;
using InAppAnalytics;

namespace Nokia.InAppAnalytics.Internal.Settings.Migration.Operations
{
    using PersistentAnalyticsData = global::InAppAnalytics.PersistentAnalyticsData;

    /// <summary>
    /// MigrationManager passes 1.2.1 when it finds the persistent key without a stored API version,
    /// and this version ties that value to this operation.
    /// </summary>
    [MigrationVersion("1.2.1")]
    internal class Migrate121 : MigrationOperation
    {
        private const string VERSION_1_2_1_APP_SETTINGS_PERSISTENT_DATA_KEY = "analytics-data-persistent";
        private const string UPGRADE_MESSAGE_121 = "LOWER_OR_EQUAL_1_2_1";

        public override void MigrateSettings()
        {
            LoggingManager.InfoEntry(LogCategory.Migration);

            // When the key is absent nothing is carried over, but files and settings are still
            // deleted.
            if (Settings.Contains(VERSION_1_2_1_APP_SETTINGS_PERSISTENT_DATA_KEY))
            {
                LoggingManager.Info(LogCategory.Migration, "Retrieving 1.2.1 persistent data");

                PersistentAnalyticsData persistentData = Settings[VERSION_1_2_1_APP_SETTINGS_PERSISTENT_DATA_KEY] as PersistentAnalyticsData;
                
                // Holding the global lock across both writes and the save means the saved state
                // has the consent and the language changed together.
                lock (DataManager.ProcessGlobalData.Lock)
                {
                    // A true LoggingEnabled maps to OptedIn and a false one to OptedOut.
                    DataManager.ProcessGlobalData.Persistent.ApplicationSpecificConsentStatus =
                        persistentData.LoggingEnabled
                            ? AnalyticsConsentStatus.OptedIn
                            : AnalyticsConsentStatus.OptedOut;

                    DataManager.ProcessGlobalData.Persistent.ApplicationLanguage =
                        persistentData.AppLang;

                    LoggingManager.Info(LogCategory.Migration, "Saving migrated global settings");
                    AnalyticsSettingsStore.SaveGlobalSettings();
                }


                // Client type application, otherwise within the context of both the background agent (if
                // do not use the same key as the app...) and the foreground call to 
                // MigrateAnyPendingAppData this will cause multiple instances of data

                ClientInfo clientInfo = new ClientInfo("<MIGRATED_CLIENT_KEY>", ClientType.Application);
                // Only the bundle limit is set; the other fields copied by
                // MigrateAnyPendingAppData keep their defaults.
                MigrationManager.MigratedClientData = new ClientData(clientInfo);

                MigrationManager.MigratedClientData.Caching.ClientMaximumBundlesInCache =
                    persistentData.MaxBundlesInCache;

                LoggingManager.Info(LogCategory.Migration,
                                    "Saved client-specific settings; they will be applied to the application client");
            }

            // The old data files are deleted, not moved to the new client.
            LoggingManager.Info(LogCategory.Migration, "Deleting data files");

            // Delete files per client
            AnalyticsDataCacheStore.PurgeAll();

            LoggingManager.Info(LogCategory.Migration, "Deleting all API settings from IsolatedStorageSettings");

            // This must come after the reads above, since it removes the keys they read from.
            MigrationTools.RemoveAllAnalyticsSettings();

            // A fixed message, the same for every 1.1/1.2 source version.
            PrepareUpgradeMessage(UPGRADE_MESSAGE_121);

            LoggingManager.InfoExit(LogCategory.Migration);
        }
    }
}

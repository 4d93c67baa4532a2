/*
 * Moves data from the single shared-data object of the 1.0.1 layout into the current store. The
 * consent flag becomes the global consent status, which is saved at once. The bundle cache limit
 * goes into a ClientData left on MigrationManager for MigrateAnyPendingAppData. After that, the
 * data files and all analytics settings are deleted and the upgrade message is prepared.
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
    using SharedAnalyticsData = global::InAppAnalytics.SharedAnalyticsData;

    /// <summary>
    /// MigrationManager passes 1.0.1 when it finds only the shared-data key, and this version ties
    /// that value to this operation.
    /// </summary>
    [MigrationVersion("1.0.1")]
    internal class Migrate101 : MigrationOperation
    {
        private const string VERSION_1_0_1_APP_SETTINGS_SHARED_DATA_KEY = "analytics-data-shared";
        private const string UPGRADE_MESSAGE_101 = "LOWER_OR_EQUAL_1_0_1";

        public override void MigrateSettings()
        {
            LoggingManager.InfoEntry(LogCategory.Migration);

            // When the key is absent nothing is carried over, but the files and settings are still
            // deleted below.
            if (Settings.Contains(VERSION_1_0_1_APP_SETTINGS_SHARED_DATA_KEY))
            {
                LoggingManager.Info(LogCategory.Migration, "Retrieving 1.0.1 persistent data");

                SharedAnalyticsData sharedData = Settings[VERSION_1_0_1_APP_SETTINGS_SHARED_DATA_KEY] as SharedAnalyticsData;

                // A true LoggingEnabled maps to OptedIn and a false one to OptedOut.
                DataManager.ProcessGlobalData.Persistent.ApplicationSpecificConsentStatus =
                    sharedData.LoggingEnabled
                        ? AnalyticsConsentStatus.OptedIn
                        : AnalyticsConsentStatus.OptedOut;

                LoggingManager.Info(LogCategory.Migration, "Saving migrated global settings");
                // Saved at once, before the settings holding the source data are removed further
                // down.
                AnalyticsSettingsStore.SaveGlobalSettings();

                // Client type application, otherwise within the context of both the background agent (if
                // do not use the same key as the app...) and the foreground call to 
                // MigrateAnyPendingAppData this will cause multiple instances of data

                ClientInfo clientInfo = new ClientInfo("<MIGRATED_CLIENT_KEY>", ClientType.Application);
                // Only the bundle limit is set here; MigrateAnyPendingAppData copies the other
                // four fields from their defaults in this object.
                MigrationManager.MigratedClientData = new ClientData(clientInfo);

                MigrationManager.MigratedClientData.Caching.ClientMaximumBundlesInCache =
                    sharedData.MaxBundlesInCache;

                LoggingManager.Info(LogCategory.Migration,
                                    "Saved client-specific settings; they will be applied to the application client");
            }

            // Data files from this layout are deleted rather than moved, unlike the 2.1.x path.
            LoggingManager.Info(LogCategory.Migration, "Deleting data files");

            // Delete files per client
            AnalyticsDataCacheStore.PurgeAll();

            LoggingManager.Info(LogCategory.Migration, "Deleting all API settings from IsolatedStorageSettings");

            MigrationTools.RemoveAllAnalyticsSettings();

            // Uses a fixed message constant rather than one built from the versions.
            PrepareUpgradeMessage(UPGRADE_MESSAGE_101);

            LoggingManager.InfoExit(LogCategory.Migration);
        }
    }
}

/*
 * Moves settings stored by earlier 2.x releases into the current data model and then wipes the old
 * storage. MigrateSettings reads two entries from the base class's Settings, the regenerable id
 * and a persistent data object. Process-wide values go into DataManager.ProcessGlobalData and are
 * saved at once under its lock. Client-specific values go into a new ClientData parked on
 * MigrationManager.MigratedClientData. The data cache and all analytics settings are then deleted
 * whether or not either entry was found, and the upgrade message is prepared last.
 */
using System;
using Nokia.InAppAnalytics.Internal.Data;
using Nokia.InAppAnalytics.Internal.Data.Client;
using Nokia.InAppAnalytics.Internal.Data.Framework;
using Nokia.InAppAnalytics.Internal.Logging;
using Nokia.InAppAnalytics.Internal.Settings.Migration.Framework;
using Nokia.InAppAnalytics.Internal.Storage;
using InAppAnalytics;

namespace Nokia.InAppAnalytics.Internal.Settings.Migration.Operations
{
    [MigrationVersion("2.1.1", "2.1.0", "2.0.2")]
    class Migrate2x : MigrationOperation
    {
        #region Members: Migration Operations
        public override void MigrateSettings()
        {
            LoggingManager.InfoEntry(LogCategory.Migration);

            // > Migrate process/global related settings
            if (Settings.Contains("analytics-data-persistent-rid")) {
                LoggingManager.Info(LogCategory.Migration, "Retrieving 2.1.1 RID");
                // The id assignment and SaveGlobalSettings share one lock, so no other holder of
                // ProcessGlobalData.Lock can change the global data between them. The entry is
                // cast with as, so a value that is not a string is stored as null.
                lock (DataManager.ProcessGlobalData.Lock) {
                    DataManager.ProcessGlobalData.Identifiers.RegenerableId.Value =
                        Settings["analytics-data-persistent-rid"] as string;
                    LoggingManager.Info(LogCategory.Migration,
                        "Saving global settings after RID migration");
                    AnalyticsSettingsStore.SaveGlobalSettings();
                }
            }

            if (Settings.Contains("analytics-data-persistent")) {
                LoggingManager.Info(LogCategory.Migration, "Retrieving 2.1.1 persistent data");
                var data = Settings["analytics-data-persistent"] as PersistentAnalyticsData;

                // > Save process-specific settings
                lock (DataManager.ProcessGlobalData.Lock) {
                    // > IN 2.1.1 fthe value was stored as bool, with default value true
                    // > IN 2.2.0 we changed the default to unkown
                    // > The problem here: The value stored does not tell whether the use has set
                    // > it to False or whether it is because it was the default 
                    DataManager.ProcessGlobalData.Persistent.ApplicationSpecificConsentStatus =
                        (data.LoggingEnabled) ? AnalyticsConsentStatus.OptedIn :
                            AnalyticsConsentStatus.OptedOut;
                    // The consent mapping above turns LoggingEnabled true into OptedIn and false
                    // into OptedOut, never into an unknown status. The language is copied and
                    // saved in the same locked block.
                    DataManager.ProcessGlobalData.Persistent.ApplicationLanguage =
                        data.AppLang;
                    LoggingManager.Info(LogCategory.Migration, "Saving migrated global settings");
                    AnalyticsSettingsStore.SaveGlobalSettings();
                }

                // > Save client-specific settings to be used in the analytics object's client
                var clientInfo = new ClientInfo
                            (
                                "<MIGRATED_CLIENT_KEY>",
                                ClientType.Application
                            );

                // A fresh ClientData built on the fixed migrated client key replaces any earlier
                // MigratedClientData. The fields below are copied one by one under that new
                // object's own lock. As the log text says, they are applied to the application
                // client outside this method.
                MigrationManager.MigratedClientData =
                    new ClientData(clientInfo);
                lock (MigrationManager.MigratedClientData.Lock) {
                    // > Session
                    MigrationManager.MigratedClientData.Session.HasOptedInDuringActiveSession =
                        data.OptedInFromRunningSession;
                    // > API Settings
                    MigrationManager.MigratedClientData.AnonymousSettings.IsAnonymousViaApi = data.AnonymousMode;
                    // > Caching
                    MigrationManager.MigratedClientData.Caching.ClientMaximumBundlesInCache =
                        data.MaximumBundlesInCache;
                    // > Default Bundle Size overwritten
                    MigrationManager.MigratedClientData.Caching.ClientMinimumBundleSize =
                        data.MinimumBundleSize;
                    // > Upload policies
                    MigrationManager.MigratedClientData.UploadPolicies.EarliestTimeWhenNetworkRequestAllowed =
                        data.NextAllowedBackendRequestTime;
                    LoggingManager.Info(LogCategory.Migration,
                        "Saved client-specific settings; they will be applied to the application client");
                }
            }
            LoggingManager.Info(LogCategory.Migration, "Deleting data files");
            // This runs even when neither entry existed, so every run of this operation removes
            // the old data cache and analytics settings. By this point everything still needed has
            // already been copied into global settings or MigratedClientData.
            AnalyticsDataCacheStore.PurgeAll();
            LoggingManager.Info(LogCategory.Migration, "Deleting all API settings from IsolatedStorageSettings");
            MigrationTools.RemoveAllAnalyticsSettings();
            // Called only after the old stores are cleared; its behavior comes from
            // MigrationOperation.
            PrepareUpgradeMessageUsingVersions();
            LoggingManager.InfoExit(LogCategory.Migration);
        }
        #endregion //Members
    }
}

/*
 * Carries 2.1.2 and 2.1.3 data into the current store. The stored regenerable id is copied into
 * the global identifiers and saved. The persistent object's consent and language go to the global
 * data, and its five client settings go into a ClientData left on MigrationManager. Unlike the
 * older operations, this one does not delete data files, because MigrateAnyPendingAppData moves
 * them into the current client later. All analytics settings are then removed and an upgrade
 * message is built from the versions.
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
    /// <summary>
    /// Two versions share this operation; AttemptUpdateFromSpecificVersion picks it when the stored
    /// version is either of them.
    /// </summary>
    [MigrationVersion(new string[] {"2.1.3", "2.1.2"})]
    internal class Migrate212 : MigrationOperation
    {
        public override void MigrateSettings()
        {
            LoggingManager.InfoEntry(LogCategory.Migration);

            // The id is migrated separately from the persistent object and does not need it to be
            // present.
            if (Settings.Contains("analytics-data-persistent-rid"))
            {
                LoggingManager.Info(LogCategory.Migration, "Retrieving 2.1.2/2.1.3 RID");

                lock (DataManager.ProcessGlobalData.Lock)
                {                    
                    // Read with "as", so a non-string value is written as null.
                    DataManager.ProcessGlobalData.Identifiers.RegenerableId.Value = Settings["analytics-data-persistent-rid"] as string;

                    LoggingManager.Info(LogCategory.Migration, "Saving global settings after RID migration");
                    AnalyticsSettingsStore.SaveGlobalSettings();
                }
            }

            if (Settings.Contains("analytics-data-persistent"))
            {
                LoggingManager.Info(LogCategory.Migration, "Retrieving 2.1.2/2.1.3 persistent data");

                PersistentAnalyticsData persistentData = Settings["analytics-data-persistent"] as PersistentAnalyticsData;

                // The consent and the language are written and saved under one hold of the global
                // lock.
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
                MigrationManager.MigratedClientData = new ClientData(clientInfo);

                // The new object's own lock is taken so that a reader of MigratedClientData does
                // not see it half filled.
                lock (MigrationManager.MigratedClientData.Lock)
                {
                    // These five assignments are the same five fields MigrateAnyPendingAppData
                    // copies, so all of them carry real values from this layout.
                    MigrationManager.MigratedClientData.Session.HasOptedInDuringActiveSession =
                        persistentData.OptedInFromRunningSession;

                    MigrationManager.MigratedClientData.AnonymousSettings.IsAnonymousViaApi =
                        persistentData.AnonymousMode;

                    MigrationManager.MigratedClientData.Caching.ClientMaximumBundlesInCache =
                        persistentData.MaximumBundlesInCache;

                    MigrationManager.MigratedClientData.Caching.ClientMinimumBundleSize =
                        persistentData.MinimumBundleSize;

                    // Carries the upload back-off time forward, so a wait that was pending before
                    // the upgrade still holds afterwards.
                    MigrationManager.MigratedClientData.UploadPolicies.EarliestTimeWhenNetworkRequestAllowed =
                        persistentData.NextAllowedBackendRequestTime;

                    LoggingManager.Info(LogCategory.Migration,
                                        "Saved client-specific settings; they will be applied to the application client");
                }
            }

            // Nothing is purged here; the files must remain for
            // MigrateLegacyDataFilesToCurrentClient.
            LoggingManager.Info(LogCategory.Migration, "Data files will be migrated later, in the ApiInstanceManager");

            LoggingManager.Info(LogCategory.Migration, "Deleting all API settings from IsolatedStorageSettings");

            // This runs after every read above, because it removes the keys they read from.
            MigrationTools.RemoveAllAnalyticsSettings();

            // Unlike the older operations, the message is built from the versions assigned by
            // MigrationManager.
            PrepareUpgradeMessageUsingVersions();

            LoggingManager.InfoExit(LogCategory.Migration);
        }
    }
}

/*
 * Works out which earlier layout of stored analytics data is on the device and runs one migration
 * operation that carries its settings into the current store. The checks go in a fixed order: a
 * version already recorded in the process-global persistent data comes first, then the legacy
 * IsolatedStorageSettings keys, and when none is found a cleanup runs. Operations leave two pieces
 * of static state, guarded by one lock: an upgrade message and a ClientData holding client
 * settings. MigrateAnyPendingAppData later copies that ClientData into a live client, moves legacy
 * data files, and then clears it.
 */
using System;
using System.IO.IsolatedStorage;
using Nokia.InAppAnalytics.Internal.Common;
using Nokia.InAppAnalytics.Internal.Data;
using Nokia.InAppAnalytics.Internal.Data.Client;
using Nokia.InAppAnalytics.Internal.Logging;
using Nokia.InAppAnalytics.Internal.Settings.Migration.Framework;
using Nokia.InAppAnalytics.Internal.Storage;

namespace Nokia.InAppAnalytics.Internal.Settings.Migration
{
    internal class MigrationManager
    {
        /// <summary>
        /// The application-wide settings dictionary; it is checked here for legacy keys and handed
        /// to each operation before MigrateSettings runs.
        /// </summary>
        private readonly IsolatedStorageSettings applicationSettings =
            IsolatedStorageSettings.ApplicationSettings;

        /// <summary>
        /// The target version of every migration, and what the stored previous version is compared
        /// against.
        /// </summary>
        private readonly Version versionCurrent = Common.Common.GetAssemblyVersion();
        /// <summary>
        /// Static, so one lock guards the pending upgrade text and the migrated client data for all
        /// instances and threads.
        /// </summary>
        private static object TheLock = new object();
        /// <summary>
        /// Null means no upgrade event is pending; otherwise it holds the UpgradeMessage of the
        /// last operation that finished.
        /// </summary>
        private static string TheUpgradeEventText = null;
        /// <summary>
        /// Filled in by the legacy operations; a non-null value marks client settings still waiting
        /// to be applied.
        /// </summary>
        private static ClientData TheMigratedClientData = null;
        /// <summary>
        /// Set by whichever Attempt path runs; null for a cleanup, and written directly by
        /// Version.TryParse in AttemptUpdateFromSpecificVersion.
        /// </summary>
        private Version versionPrevious;

        /// <summary>
        /// The branches are checked newest layout first, so a recorded version wins over any legacy
        /// keys still present. For example, with no recorded version, "analytics-data-persistent"
        /// present and "analytics-api-version" absent, the 1.2.1 path is taken.
        /// </summary>
        public void MigrateDataIfNeeded()
        {
            LoggingManager.InfoEntry(LogCategory.Migration);

            try
            {
                // A non-empty recorded version means the current storage format was written
                // before, so the legacy keys are not consulted.
                if (!string.IsNullOrEmpty(DataManager.ProcessGlobalData.Persistent.AnalyticsVersion))
                {
                    AttemptUpdateFromKnownVersion();
                }

                else if (applicationSettings.Contains("analytics-data-persistent"))
                {
                    // Both keys present marks the 2.x layout, which stores its own version string;
                    // the persistent key alone marks 1.1 or 1.2.
                    if (applicationSettings.Contains("analytics-api-version"))
                    {
                        AttemptUpdateFromTwoDotX();
                    }
                    else
                    {
                        AttemptUpdateFromOneDotOneOrTwo();
                    }
                }

                else if (applicationSettings.Contains("analytics-data-shared"))
                {
                    // Only the shared key, with no persistent key, marks the 1.0.x layout.
                    AttemptUpdateFromOneDotO();
                }

                else
                {
                    LoggingManager.Info(LogCategory.Migration,
                                        "First run of the API on this device; " +
                                        "try to delete any API data files anyway.");
                    // Even with no known data, stray files and settings are removed so the run
                    // starts from an empty state.
                    AttemptCleanupOperation();
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged and swallowed, so startup goes on and the version below is
                // still recorded.
                LoggingManager.Exception(ex);
            }

            // This runs after the try block whatever happened, so the current version is passed on
            // even when migration failed.
            MigrationTools.UpdateAnalyticsVersion(versionCurrent);

            LoggingManager.InfoExit(LogCategory.Migration);
        }

        /// <summary>
        /// Static, and a no-op when nothing is pending. It copies the five migrated settings into
        /// the given client, clears the pending data, and then moves legacy data files into that
        /// client. Because it clears the data, only the first client to call it after a migration
        /// receives the settings.
        /// </summary>
        public static void MigrateAnyPendingAppData(ClientData clientData)
        {
            if (HasMigratedClientDataPending)
            {
                LoggingManager.Info(LogCategory.Migration,
                                    "client key: {0}, migrated client settings must be applied to this instance",
                                    clientData.Info.ClientKey);
                
                #region Apply migrated client data (if any)
                
                clientData.Caching.ClientMaximumBundlesInCache = 
                    MigratedClientData.Caching.ClientMaximumBundlesInCache;

                clientData.Session.HasOptedInDuringActiveSession =
                    MigratedClientData.Session.HasOptedInDuringActiveSession;

                clientData.Caching.ClientMinimumBundleSize =
                    MigratedClientData.Caching.ClientMinimumBundleSize;

                clientData.UploadPolicies.EarliestTimeWhenNetworkRequestAllowed =
                    MigratedClientData.UploadPolicies.EarliestTimeWhenNetworkRequestAllowed;

                clientData.AnonymousSettings.IsAnonymousViaApi =
                    MigratedClientData.AnonymousSettings.IsAnonymousViaApi;

                // Cleared as soon as the settings are copied and before the data files are moved.
                HasMigratedClientDataPending = false;

                LoggingManager.Info(LogCategory.Migration,
                                    "client key: {0}, client settings were migrated to this instance",
                                    clientData.Info.ClientKey);
                
                #endregion

                #region Migrate data files if any

                // This is the step that keeps 2.1.x data files; the older operations have already
                // deleted theirs.
                clientData.DataCache.MigrateLegacyDataFilesToCurrentClient();
                
                LoggingManager.Info(LogCategory.Migration,
                                    "client key: {0}, client data files were migrated to this instance",
                                    clientData.Info.ClientKey);
                
                #endregion
            }
        }

        /// <summary>
        /// True while upgrade text is held. Any assignment clears the text, whether true or false
        /// is given.
        /// </summary>
        public static bool HasUpgradeEventPending
        {
            get
            {
                lock (TheLock)
                {
                    return null != TheUpgradeEventText;
                }
            }

            set
            {
                lock (TheLock)
                {
                    TheUpgradeEventText = null;
                }
            }
        }

        /// <summary>
        /// The message from the last completed operation, or null when none ran or the pending flag
        /// was cleared.
        /// </summary>
        public static string UpgradeEventMessage
        {
            get
            {
                lock (TheLock)
                {
                    return TheUpgradeEventText;
                }
            }
        }

        /// <summary>
        /// Written by the legacy operations during MigrateSettings and read by
        /// MigrateAnyPendingAppData.
        /// </summary>
        public static ClientData MigratedClientData
        {
            get
            {
                lock (TheLock)
                {
                    return TheMigratedClientData;
                }
            }

            set
            {
                lock (TheLock)
                {
                    TheMigratedClientData = value;
                }
            }
        }

        /// <summary>
        /// Only assigning false does anything, and it discards the migrated data; assigning true is
        /// ignored.
        /// </summary>
        private static bool HasMigratedClientDataPending
        {
            get
            {
                lock (TheLock)
                {
                    return null != TheMigratedClientData;
                }
            }

            set
            {
                if (!value)
                {
                    lock (TheLock)
                    {
                        TheMigratedClientData = null;
                    }
                }
            }
        }

        /// <summary>
        /// Runs CleanupOperation directly rather than through the handler lookup, with a null
        /// previous version.
        /// </summary>
        private void AttemptCleanupOperation()
        {
            LoggingManager.InfoEntry(LogCategory.Migration);

            versionPrevious = null;

            MigrationOperation migrationOperation = new Operations.CleanupOperation();

            RunDataMigration(null, migrationOperation);

            LoggingManager.InfoExit(LogCategory.Migration);
        }

        /// <summary>
        /// The 1.0.x layout stores no version, so a fixed 1.0.1 is used to select the handler.
        /// </summary>
        private void AttemptUpdateFromOneDotO()
        {
            LoggingManager.InfoEntry(LogCategory.Migration, "Previous version lower or equal to 1.0.1, " +
                                                            "migrating settings, deleting data files.");

            versionPrevious = Version.Parse("1.0.1");

            RunDataMigration(versionPrevious);

            LoggingManager.Info(LoggingManager.CapturePoint.Exit,
                                "Versions differ (previous version lower or equal to 1.0.1), " +
                                "the API was updated; " +
                                "settings were migrated and data files deleted.");
        }

        /// <summary>
        /// The 1.1/1.2 layout stores no version either, so a fixed 1.2.1 selects the handler.
        /// </summary>
        private void AttemptUpdateFromOneDotOneOrTwo()
        {
            LoggingManager.InfoEntry(LogCategory.Migration, "Previous version lower or equal to 1.2.1, " +
                                                            "migrating settings, deleting data files.");

            versionPrevious = Version.Parse("1.2.1");

            RunDataMigration(versionPrevious);

            LoggingManager.Info(LoggingManager.CapturePoint.Exit,
                                "Versions differ (previous version lower or equal to 1.2.1), " +
                                "the API was updated; " +
                                "settings were migrated and data files deleted.");
        }

        private void AttemptUpdateFromTwoDotX()
        {
            LoggingManager.InfoEntry(LogCategory.Migration, "Previous version lower or equal to 2.1.2, " +
                                                            "migrating settings, deleting data files (except 2.1.2).");

            // Read with "as", so a value stored as something other than a string is treated like a
            // missing one.
            string versionString = applicationSettings["analytics-api-version"] as string;

            if (null == versionString)
            {
                LoggingManager.Warn("Previous version: (null)");

                // An empty string makes AttemptUpdateFromSpecificVersion fall back to a cleanup.
                versionString = string.Empty;
            }
            else
            {
                // Removes the language tags and surrounding spaces so Version.TryParse can read
                // the number; for example "2.1.2 C#" becomes "2.1.2".
                versionString = versionString.
                    Replace("C#", string.Empty).
                    Replace("Csharp", string.Empty).
                    Trim();

                LoggingManager.Info(LogCategory.Migration,
                                    "Previous version: '{0}'",
                                    versionString);
            }

            AttemptUpdateFromSpecificVersion(versionString);

            LoggingManager.InfoExit(LogCategory.Migration);
        }

        private void AttemptUpdateFromKnownVersion()
        {
            LoggingManager.InfoEntry(LogCategory.Migration);

            string versionString = DataManager.ProcessGlobalData.Persistent.AnalyticsVersion;
            
            if (null != versionString)
            {
                LoggingManager.Info(LogCategory.Migration,
                                    "Previous version: '{0}'",
                                    versionString);
            }
            else
            {
                LoggingManager.Warn("Previous version: (null)");

                // An empty string makes AttemptUpdateFromSpecificVersion fall back to a cleanup.
                versionString = string.Empty;
            }

            AttemptUpdateFromSpecificVersion(versionString);

            LoggingManager.InfoExit(LogCategory.Migration);
        }

        /// <summary>
        /// There are three outcomes: an empty or unparseable string leads to a cleanup, a version
        /// equal to the current one does nothing, and any other version runs the handler found for
        /// it. Equality covers all four Version parts, and "2.1.2" leaves the revision undefined,
        /// so it does not equal 2.1.2.0.
        /// </summary>
        private void AttemptUpdateFromSpecificVersion(string versionString)
        {
            LoggingManager.InfoEntry(LogCategory.Migration);

            if (string.IsNullOrEmpty(versionString) ||
                !Version.TryParse(versionString,
                                  out versionPrevious))
            {
                LoggingManager.Warn("Unable to restore previous version value: '{0}'", versionString);

                AttemptCleanupOperation();
            }
            else
                if (versionPrevious == versionCurrent)
                {
                    LoggingManager.Info(LogCategory.Migration,
                                        "API version has not changed => Done");
                }
                else
                {
                    RunDataMigration(versionPrevious);
                }

            LoggingManager.InfoExit(LogCategory.Migration);
        }

        /// <summary>
        /// When no handler matches the version, nothing runs and no upgrade message is set.
        /// Exceptions are logged here rather than passed to the caller.
        /// </summary>
        private void RunDataMigration(Version version)
        {
            LoggingManager.InfoEntry(LogCategory.Migration);

            try
            {
                MigrationOperation operation = FindMigrationHandler(version);

                if (null != operation)
                {
                    RunDataMigration(version, operation);
                }
            }
            catch (Exception ex)
            {
                LoggingManager.Exception(ex);
            }

            LoggingManager.InfoExit(LogCategory.Migration);
        }

        private void RunDataMigration(Version fromVersion,
                                      MigrationOperation operation)
        {
            LoggingManager.InfoEntry(LogCategory.Migration);

            if (null == operation)
            {
                // This throw comes before the try, so it reaches the caller; the lookup path above
                // catches it.
                throw new ArgumentNullException("operation");
            }

            try
            {
                // Versions and Settings are assigned before MigrateSettings because the operations
                // read Settings and may build their message from the versions.
                operation.AssignVersions(fromVersion, versionCurrent);
                operation.Settings = applicationSettings;
                operation.MigrateSettings();

                // This line is reached only if MigrateSettings returned normally; after an
                // exception the previous text stays.
                TheUpgradeEventText = operation.UpgradeMessage;
            }
            catch (Exception ex)
            {
                LoggingManager.Exception(ex);
            }

            LoggingManager.InfoExit(LogCategory.Migration);
        }

        private static MigrationOperation FindMigrationHandler(Version version)
        {
            LoggingManager.InfoEntry(LogCategory.Migration);

            MigrationOperation operation = MigrationOperation.FindHandler(version);

            // Logs the chosen operation, or "N/A" when none matched.
            LoggingManager.InfoExit(LogCategory.Migration, "op: {0}", (null != operation) ? operation.ToString() : "N/A");

            return operation;
        }
    }
}

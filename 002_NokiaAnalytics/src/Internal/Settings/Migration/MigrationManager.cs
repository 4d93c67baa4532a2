/*
 * Works out at startup which earlier storage layout is present, runs the matching migration
 * operation and stamps the current library version so later starts skip the work.
 * MigrateDataIfNeeded is the instance entry point; its results land in static state: the previous
 * version text, a flag asking for the over-the-air config to be refreshed, and any migrated client
 * data. The static MigrateAnyPendingAppData and GetUpgradeMetric later consume and clear that
 * state. Migration steps swallow exceptions, so a failed step does not abort the sequence.
 */
using System;
using Nokia.Analytics.Internal.Data;
using Nokia.Analytics.Internal.Data.Client;
using Nokia.Analytics.Internal.Metrics;
using Nokia.Analytics.Internal.Platform;
using Nokia.Analytics.Internal.Settings.Migration.Framework;
using Nokia.Analytics.Internal.Settings.Migration.Operations;

namespace Nokia.Analytics.Internal.Settings.Migration
{
    /// <summary>
    /// This class coordinates the upgrade of data files from one version to another.
    /// 
    /// When initialising the analytics library, an attempt will be made to move data
    /// from prior releases to the new multi-data capability; if data is recognized
    /// from one of the earlier versions it will be moved. If the version 
    /// is unrecognized, then the data files will be deleted and upgrading will start
    /// with a clean file set as per a fresh installation.
    /// </summary>
    internal class MigrationManager
    {
        /// <summary>
        /// Sources are checked in a fixed order: a stored analytics version wins; else the key
        /// analytics-data-persistent means a 2.x layout when analytics-api-version also exists, and
        /// a 1.1 or 1.2 layout when it does not; else analytics-data-shared means 1.0; with none of
        /// these the data is treated as a fresh install, legacy files are renamed and a cleanup
        /// runs.
        /// </summary>
        public void MigrateDataIfNeeded(ClientData clientData)
        {
            var isMigrationRequired = false;
            // Set on the fresh-install branch, which has already renamed the legacy files, so the
            // rename after the branches is not done twice.
            var cleanupAlreadyAttempted = false;

            try
            {
                // Attempt to update in a clever way
                if (!string.IsNullOrEmpty(DataManager.ProcessGlobalData.Persistent.AnalyticsVersion))
                {
                    // Returns false when the stored version equals the running one, leaving
                    // nothing to stamp.
                    isMigrationRequired = AttemptUpdateFromKnownVersion();
                }
                else if (applicationSettings.Contains("analytics-data-persistent"))
                {
                    if (applicationSettings.Contains("analytics-api-version"))
                    {
                        isMigrationRequired = AttemptUpdateFromTwoDotX();
                    }
                    else
                    {
                        isMigrationRequired = true;
                        AttemptUpdateFromOneDotOneOrTwo();
                    }
                }
                else if (applicationSettings.Contains("analytics-data-shared"))
                {
                    isMigrationRequired = true;
                    AttemptUpdateFromOneDotO();
                }
                else
                {
                    isMigrationRequired = true;
                    clientData.DataCache.MigrateLegacyDataFilesToCurrentClientHashedFileNameFormat(clientData.Info.ClientKey);

                    cleanupAlreadyAttempted = true;
                    AttemptCleanupOperation();
                }

                if (!cleanupAlreadyAttempted)
                {
                    // This is required for devices upgrading which have the cache
                    // host key in the defunct location
                    clientData.DataCache.MigrateLegacyDataFilesToCurrentClientHashedFileNameFormat(clientData.Info.ClientKey);
                }
            }
                // ReSharper disable EmptyGeneralCatchClause
            catch (Exception)
            {
            }
                // ReSharper restore EmptyGeneralCatchClause

            if (isMigrationRequired)
            {
                // Reached even when a step above threw, since the catch is empty; e.g. a 1.0
                // layout whose migration throws still gets the current version written, so the
                // next start finds a matching version and does not retry.
                MigrationTools.UpdateAnalyticsVersion(versionCurrent);
                // Picked up by MigrateAnyPendingAppData, which marks the over-the-air
                // configuration expired once and clears the flag.
                refreshCcsSettingsFlag = true;
            }
        }

        /// <summary>
        /// When migrated client data is waiting, five caching, session, upload and anonymity values
        /// are copied from it into the live client, then legacy data files are moved to the current
        /// client and renamed to the hashed format.
        /// </summary>
        public static void MigrateAnyPendingAppData(ClientData clientData)
        {
            if (HasMigratedClientDataPending)
            {
                clientData.Caching.ClientMaximumBundlesInCache = MigratedClientData.Caching.ClientMaximumBundlesInCache;
                clientData.Session.HasOptedInDuringActiveSession = MigratedClientData.Session.HasOptedInDuringActiveSession;
                clientData.Caching.ClientMinimumBundleSize = MigratedClientData.Caching.ClientMinimumBundleSize;
                clientData.UploadPolicies.EarliestTimeWhenNetworkRequestAllowed = MigratedClientData.UploadPolicies.EarliestTimeWhenNetworkRequestAllowed;
                clientData.AnonymousSettings.IsAnonymousViaApi = MigratedClientData.AnonymousSettings.IsAnonymousViaApi;

                // Nulls MigratedClientData before the file moves, so the copy above is not
                // repeated even if they throw, and a later GetUpgradeMetric reports a null client
                // version.
                HasMigratedClientDataPending = false;

                clientData.DataCache.MigrateLegacyDataFilesToCurrentClient();
                clientData.DataCache.MigrateLegacyDataFilesToCurrentClientHashedFileNameFormat(clientData.Info.ClientKey);
            }

            if (refreshCcsSettingsFlag)
            {
                clientData.OverTheAirConfig.SetExpired();
                refreshCcsSettingsFlag = false;
            }
        }

        private static readonly object TheLock = new object();

        /// <summary>
        /// True while a migration has recorded a previous version text; assigning any value, true
        /// included, clears that text.
        /// </summary>
        public static bool HasUpgradeEventPending
        {
            get
            {
                lock (TheLock)
                {
                    return (nacPreviousVersionText != null);
                }
            }
            set
            {
                lock (TheLock)
                {
                    nacPreviousVersionText = null;
                }
            }
        }

        public static ClientData MigratedClientData
        {
            get
            {
                lock (TheLock)
                {
                    return theMigratedClientData;
                }
            }
            set
            {
                lock (TheLock)
                {
                    theMigratedClientData = value;
                }
            }
        }

        /// <summary>
        /// Pending means migrated client data is held; only assigning false acts, dropping that
        /// data, while true is ignored.
        /// </summary>
        private static bool HasMigratedClientDataPending
        {
            get
            {
                lock (TheLock)
                {
                    return (theMigratedClientData != null);
                }
            }
            set
            {
                if (!value)
                {
                    lock (TheLock)
                    {
                        theMigratedClientData = null;
                    }
                }
            }
        }

        public MigrationManager()
        {
            versionPrevious = null;
            versionCurrent = PlatformAssembly.GetNokiaAnalyticsVersion();
        }

        static MigrationManager()
        {
            nacPreviousVersionText = null;
            refreshCcsSettingsFlag = false;
        }

        /// <summary>
        /// The pending state is cleared right after the metric is built, so a second call returns
        /// null until another migration records a version.
        /// </summary>
        public static MetricEvent GetUpgradeMetric()
        {
            MetricEvent metric = null;
            if (HasUpgradeEventPending)
            {
                var clientVersion = (MigratedClientData != null ? MigratedClientData.Info.ClientVersion : null);
                metric = MetricUtils.PrepareDataUpgradeMetric(clientVersion, nacPreviousVersionText);
                HasUpgradeEventPending = false;
            }

            return metric;
        }

        /// <summary>
        /// Runs CleanupOperation directly with a null source version instead of looking up a
        /// handler, discarding any parsed previous version.
        /// </summary>
        private void AttemptCleanupOperation()
        {
            versionPrevious = null;
            MigrationOperation operation = new CleanupOperation();
            RunDataMigration(null, operation);
        }

        private void AttemptUpdateFromOneDotO()
        {
            versionPrevious = new Version("1.0.1");
            RunDataMigration(versionPrevious);
        }

        private void AttemptUpdateFromOneDotOneOrTwo()
        {
            // NB this is a fudge; it's been too long and I can't
            // remember which had which OM versions now.
            // Might be 1.0.2 or 1.2.1
            versionPrevious = new Version("1.2.1");
            RunDataMigration(versionPrevious);
        }

        /// <summary>
        /// The stored API version has its label stripped before parsing; e.g. "C# 2.0.0" becomes "
        /// 2.0.0", then Trim gives "2.0.0". A missing or non-string value becomes empty, which
        /// leads to cleanup.
        /// </summary>
        private bool AttemptUpdateFromTwoDotX()
        {
            var isMigrationRequired = false;

            var clientVersion = applicationSettings["analytics-api-version"] as string;
            // Cleanup version formatting as code style changed between v2.0.0 and v2.1.0
            if (clientVersion != null)
            {
                clientVersion = clientVersion.Replace("C#", string.Empty).Replace("Csharp", string.Empty).Trim();
            }
            else
            {
                clientVersion = string.Empty;
            }

            isMigrationRequired = AttemptUpdateFromSpecificVersion(clientVersion);

            return isMigrationRequired;
        }

        private bool AttemptUpdateFromKnownVersion()
        {
            var isMigrationRequired = false;
            var migrationVersion = DataManager.ProcessGlobalData.Persistent.AnalyticsVersion;
            if (migrationVersion == null)
            {
                migrationVersion = string.Empty;
            }

            isMigrationRequired = AttemptUpdateFromSpecificVersion(migrationVersion);

            return isMigrationRequired;
        }

        private bool AttemptUpdateFromSpecificVersion(string versionString)
        {
            var isMigrationRequired = false;
            
            // Version.TryParse writes straight into versionPrevious, leaving it null on failure;
            // empty or unparseable text such as "abc" triggers cleanup instead of a migration.
            if (string.IsNullOrEmpty(versionString) || !Version.TryParse(versionString, out versionPrevious))
            {
                isMigrationRequired = true;
                AttemptCleanupOperation();
            }
            else if (versionPrevious != versionCurrent)
            {
                // Versions compare by value, unset parts included: a stored "2.1" differs from a
                // current 2.1.0 because Build is -1 versus 0, so it migrates, while an exact match
                // returns false.
                isMigrationRequired = true;
                RunDataMigration(versionPrevious);
            }

            return isMigrationRequired;
        }

        /// <summary>
        /// When no handler is registered for the source version nothing runs, yet callers still
        /// report the migration as required.
        /// </summary>
        private void RunDataMigration(Version version)
        {
            try
            {
                MigrationOperation operation = FindMigrationHandler(version);
                if (operation != null)
                {
                    RunDataMigration(version, operation);
                }
            }
                // ReSharper disable EmptyGeneralCatchClause
            catch (Exception)
            {
            }
                // ReSharper restore EmptyGeneralCatchClause
        }

        private void RunDataMigration(Version fromVersion, MigrationOperation operation)
        {
            if (operation == null)
            {
                throw new ArgumentNullException("operation");
            }

            try
            {
                operation.AssignVersions(fromVersion, versionCurrent);
                operation.Settings = applicationSettings;
                operation.MigrateSettings();
                // Only reached when MigrateSettings returns normally; a throw leaves the earlier
                // text untouched.
                nacPreviousVersionText = operation.PreviousVersion;
            }
                // ReSharper disable EmptyGeneralCatchClause
            catch (Exception)
            {
            }
                // ReSharper restore EmptyGeneralCatchClause
        }

        private static MigrationOperation FindMigrationHandler(Version version)
        {
            MigrationOperation operation = MigrationOperation.FindHandler(version);
            return operation;
        }

        /// <summary>
        /// Each manager reads its own settings instance and hands it to every operation it runs.
        /// </summary>
        private readonly PlatformSettings applicationSettings = new PlatformSettings();
        private Version versionPrevious;
        private readonly Version versionCurrent;
        /// <summary>
        /// Static so the outcome outlives the manager instance and can be read by the static
        /// consumers; non-null text means an upgrade event is pending.
        /// </summary>
        private static string nacPreviousVersionText;
        private static bool refreshCcsSettingsFlag;
        static ClientData theMigratedClientData;
    }
}

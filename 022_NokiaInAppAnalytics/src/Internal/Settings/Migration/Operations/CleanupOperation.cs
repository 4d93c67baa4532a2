/*
 * Used when no usable previous version exists: it calls AnalyticsDataCacheStore.PurgeAll and
 * MigrationTools.RemoveAllAnalyticsSettings, and carries no earlier settings forward.
 */
using Nokia.InAppAnalytics.Internal.Logging;
using Nokia.InAppAnalytics.Internal.Settings.Migration.Framework;
using Nokia.InAppAnalytics.Internal.Storage;

namespace Nokia.InAppAnalytics.Internal.Settings.Migration.Operations
{
    [MigrationDefaultHandler]
    internal class CleanupOperation : MigrationOperation
    {
        public override void MigrateSettings()
        {
            LoggingManager.InfoEntry(LogCategory.Migration);

            AnalyticsDataCacheStore.PurgeAll();

            MigrationTools.RemoveAllAnalyticsSettings();

            LoggingManager.InfoExit(LogCategory.Migration);
        }
    }
}

using Nokia.Analytics.Internal.Settings.Migration.Framework;
using Nokia.Analytics.Internal.Storage;

namespace Nokia.Analytics.Internal.Settings.Migration.Operations
{
    /// <summary>
    /// Cleanup operation to delete old files
    /// </summary>
    [MigrationDefaultHandler]
    internal class CleanupOperation : MigrationOperation
    {
        /// <summary>
        /// Remove old user preferences and remove old analytics cache items
        /// </summary>
        public override void MigrateSettings()
        {
            // Wipes the cache store, stored analytics settings and tombstone data in that order;
            // each call runs even if the store before it had nothing to delete.
            AnalyticsDataCacheStore.PurgeAll();
            MigrationTools.RemoveAllAnalyticsSettings();
            MigrationTools.RemoveAllTombstoneData();
        }
    }
}

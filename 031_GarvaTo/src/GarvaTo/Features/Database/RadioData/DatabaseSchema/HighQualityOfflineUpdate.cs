using SQLite.Net.Interop;

namespace GarvaTo.Features.Database.RadioData.DatabaseSchema
{
    /// <summary>
    /// Database update to add table for storing offline state of high quality streams
    /// </summary>
    internal class HighQualityOfflineUpdate : DatabaseSchemaUpdate
    {
        /// <summary>
        /// Schema version the database is at once this update has run.
        /// </summary>
        public override int VersionAfterUpdate { get { return 2; } }

        protected override void PerformSchemaUpdates()
        {
            // CreateFlags.None adds no implicit keys, so the attributes on OfflineTrackData decide
            // the columns.
            SqLiteConnection.CreateTable<Internal.Types.OfflineTrackData>(CreateFlags.None);
        }
    }
}

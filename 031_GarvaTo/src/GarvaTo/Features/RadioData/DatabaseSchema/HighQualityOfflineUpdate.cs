/*
 * Adds the OfflineTrackData table as the schema update whose version after updating is 2.
 */
using GarvaTo.Features.Database.RadioData.Internal.Types;

namespace GarvaTo.Features.RadioData.DatabaseSchema
{
    internal class HighQualityOfflineUpdate : DatabaseSchemaUpdate
    {
        public override int VersionAfterUpdate { get { return 2; } }

        protected override void PerformSchemaUpdates()
        {
            // The table's columns follow OfflineTrackData's mapped properties.
            SqLiteConnection.CreateTable<OfflineTrackData>();
        }
    }
}

/*
 * Moves the radio database schema to version 2 by creating the OfflineTrackData table on the
 * shared SQLite connection.
 */
using Nokia.Music.Features.Database.RadioData.Internal.Types;

namespace Nokia.Music.Features.RadioData.DatabaseSchema
{
    class HighQualityOfflineUpdate : DatabaseSchemaUpdate
    {
        public override int VersionAfterUpdate
        {
            get { return 2; }
        }

        protected override void PerformSchemaUpdates()
        {
            SqLiteConnection.CreateTable<OfflineTrackData>();
        }
    }
}

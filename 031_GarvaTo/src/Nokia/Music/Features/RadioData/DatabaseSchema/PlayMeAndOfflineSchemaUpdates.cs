/*
 * Schema step that creates the recent mix, play session, offline mix, offline track and download
 * tables; the base class runs it inside a transaction and then stores its version as the
 * database's user version.
 */
using Nokia.Music.Features.Database.RadioData.Internal.Types;

namespace Nokia.Music.Features.RadioData.DatabaseSchema
{
    /// <summary>
    /// Schema update that adds the play session, offline and download tables.
    /// </summary>
    class PlayMeAndOfflineSchemaUpdates : DatabaseSchemaUpdate
    {
        public override int VersionAfterUpdate
        {
            // A database whose stored user version is below 3, such as one at version 1, runs this
            // step.
            get { return 3; }
        }

        protected override void PerformSchemaUpdates()
        {
            SqLiteConnection.CreateTable<RecentMix>();
            SqLiteConnection.CreateTable<PlaySession>();
            SqLiteConnection.CreateTable<OfflineMixData>();
            SqLiteConnection.CreateTable<OfflineTrackData>();
            SqLiteConnection.CreateTable<DownloadManager>();
        }
    }
}

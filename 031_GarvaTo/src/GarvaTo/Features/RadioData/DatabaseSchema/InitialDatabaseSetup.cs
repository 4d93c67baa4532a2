/*
 * Builds the first schema version: creates the radio data tables and adds SQLite triggers that
 * prune old artist mixes and skips on insert.
 */
using GarvaTo.Features.Database.RadioData.Internal.Types;

namespace GarvaTo.Features.RadioData.DatabaseSchema
{
    internal class InitialDatabaseSetup : DatabaseSchemaUpdate
    {
        public override int VersionAfterUpdate
        {
            // Written to user_version on commit, so this step runs only when the stored version is
            // below 1.
            get { return 1; }
        }

        protected override void PerformSchemaUpdates()
        {
            this.SqLiteConnection.CreateTable<ArtistMix>();
            // Deletes rows past the five highest Ids, up to six per insert; with Ids 1 to 7
            // present it removes 1 and 2.
            this.SqLiteConnection.Execute(string.Format(@"CREATE TRIGGER clean_artistmix_history INSERT ON ArtistMix 
                                                     BEGIN
                                                         DELETE FROM ArtistMix WHERE Id IN (SELECT Id FROM ArtistMix ORDER BY Id DESC LIMIT 6 OFFSET 5);
                                                     END"));
            this.SqLiteConnection.CreateTable<SkipEvent>();
            // Old skips are pruned only when a new skip is inserted.
            this.SqLiteConnection.Execute(@"CREATE TRIGGER clean_old_skips INSERT ON SkipEvent
                                       BEGIN
                                           DELETE FROM SkipEvent WHERE OccurrenceTime < datetime('now', '-1 day');
                                       END");
            this.SqLiteConnection.CreateTable<PlaySession>();
            this.SqLiteConnection.CreateTable<OfflineMixData>();
            this.SqLiteConnection.CreateTable<OfflineTrackData>();
            this.SqLiteConnection.CreateTable<DownloadManager>();
        }
    }
}

namespace GarvaTo.Features.Database.RadioData.DatabaseSchema
{
    using GarvaTo.Features.Database.RadioData.Internal.Types;

    /// <summary>
    /// The overall schema codification for the application
    /// </summary>
    internal class InitialDatabaseSetup : DatabaseSchemaUpdate
    {
        /// <summary>
        /// Gets the version the database will be after the update has been applied.
        /// </summary>
        public override int VersionAfterUpdate
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// Updates the database in line with the current schema
        /// </summary>
        protected override void PerformSchemaUpdates()
        {
            // Artist Mix History 
            SqLiteConnection.CreateTable<ArtistMix>();
            SqLiteConnection.Execute(
                string.Format(
                @"CREATE TRIGGER clean_artistmix_history INSERT ON ArtistMix 
                     BEGIN
                         DELETE FROM ArtistMix WHERE Id IN (SELECT Id FROM ArtistMix ORDER BY Id DESC LIMIT 6 OFFSET 5);
                     END"));

            // Skip events table
            SqLiteConnection.CreateTable<SkipEvent>();
            SqLiteConnection.Execute(
                @"CREATE TRIGGER clean_old_skips INSERT ON SkipEvent
                       BEGIN
                           DELETE FROM SkipEvent WHERE OccurrenceTime < datetime('now', '-1 day');
                       END");

            // Play sessions
                SqLiteConnection.CreateTable<PlaySession>();

                // Offline Cache
                SqLiteConnection.CreateTable<OfflineMixData>();
                SqLiteConnection.CreateTable<OfflineTrackData>();

                // Download Manager
                SqLiteConnection.CreateTable<DownloadManager>();
        }
    }
}

using Nokia.Music.Features.Database.RadioData.Internal.Types;

namespace Nokia.Music.Features.RadioData.DatabaseSchema
{
    /// <summary>
    /// The initial version of our database schema.
    /// </summary>
    class InitialDatabaseSetup : DatabaseSchemaUpdate
    {
        public override int VersionAfterUpdate
        {
            // A fresh database with user version 0 runs this step first.
            get { return 1; }
        }

        protected override void PerformSchemaUpdates()
        {
            // The table must exist before the trigger below, because the trigger is declared on
            // it.
            SqLiteConnection.CreateTable<RecentMix>();

            // Trigger just keeps the max items back to DatabaseConstants.MaxStationHistorySize
            SqLiteConnection.Execute(string.Format(@"CREATE TRIGGER clean_mix_history INSERT ON RecentMix 
                                                     BEGIN
                                                         DELETE FROM RecentMix WHERE Id IN (SELECT Id FROM RecentMix ORDER BY Id DESC LIMIT {0} OFFSET {1});
                                                     END", DatabaseConstants.MaxStationHistorySize, DatabaseConstants.MaxStationHistorySize));


            // The cutoff uses datetime('now'), which is UTC in SQLite, so OccurrenceTime must be
            // stored in a form that compares against that text.
            SqLiteConnection.CreateTable<SkipEvent>();

            // Trigger just keeps the skips of the last day
            SqLiteConnection.Execute(@"CREATE TRIGGER clean_old_skips INSERT ON SkipEvent
                                       BEGIN
                                           DELETE FROM SkipEvent WHERE OccurrenceTime < datetime('now', '-1 day');
                                       END");
        }
    }
}

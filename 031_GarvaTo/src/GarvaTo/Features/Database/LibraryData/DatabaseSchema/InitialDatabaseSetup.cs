/*
 * Schema step that creates the library database's eight tables from their row types and reports
 * version 7 afterwards.
 */
namespace GarvaTo.Features.Database.LibraryData.DatabaseSchema
{
    class InitialDatabaseSetup : DatabaseSchemaUpdate
    {
        public override int VersionAfterUpdate
        {
            get { return 7; }
        }

        /// <summary>
        /// Each table is built from its class's SQLite.Net attribute mapping, so the PrimaryKey and
        /// Ignore markers there shape the columns.
        /// </summary>
        protected override void PerformSchemaUpdates()
        {
            SqLiteConnection.CreateTable<LibraryInfo>();
            SqLiteConnection.CreateTable<MetadataItem>();
            SqLiteConnection.CreateTable<Song>();
            SqLiteConnection.CreateTable<Album>();
            SqLiteConnection.CreateTable<Artist>();
            SqLiteConnection.CreateTable<Playlist>();
            SqLiteConnection.CreateTable<PlaylistItem>();
            SqLiteConnection.CreateTable<PlaylistMetadataItem>();
        }
    }
}

using Nokia.Music.Features.Database.RadioData.Internal.Types;

namespace Nokia.Music.Features.RadioData.DatabaseSchema
{
    /// <summary>
    /// Schema update that adds the play session table.
    /// </summary>
    class NoNameMixesSchemaUpdate : DatabaseSchemaUpdate
    {
        public override int VersionAfterUpdate
        {
            // This matches PlayMeAndOfflineSchemaUpdates, so whenever the database is below
            // version 3, both steps run with no fixed order between them.
            get { return 3; }
        }

        protected override void PerformSchemaUpdates()
        {
            // This step can run after PlayMeAndOfflineSchemaUpdates has already created the table,
            // so CreateTable has to be callable on a table that already exists.
            SqLiteConnection.CreateTable<PlaySession>();
        }
    }
}

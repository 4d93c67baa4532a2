namespace GarvaTo.Features.Database.RadioData.DatabaseSchema
{
    using GarvaTo.Features.Database.RadioData.Internal.Types;

    /// <summary>
    /// Update that creates the ArtistMix table.
    /// </summary>
    internal class ArtistMixArtworkUpdate : DatabaseSchemaUpdate
    {
        /// <summary>
        /// Gets the version the database will be after the update has been applied.
        /// </summary>
        public override int VersionAfterUpdate
        {
            get 
            { 
                return 3; 
            }
        }

        /// <summary>
        /// Performs the schema updates.
        /// </summary>
        protected override void PerformSchemaUpdates()
        {
            SqLiteConnection.CreateTable<ArtistMix>();
        }
    }
}

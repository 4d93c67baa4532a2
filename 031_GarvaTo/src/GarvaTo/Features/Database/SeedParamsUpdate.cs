/*
 * Schema step that creates the ArtistMix, OfflineMixData and PlaySession tables from their radio
 * row types and reports version 2 afterwards.
 */
using GarvaTo.Features.Database.RadioData.Internal.Types;

namespace GarvaTo.Features.Database
{
    class SeedParamsUpdate : DatabaseSchemaUpdate
    {
        public override int VersionAfterUpdate
        {
            get { return 2; }
        }

        protected override void PerformSchemaUpdates()
        {
            SqLiteConnection.CreateTable<ArtistMix>();
            SqLiteConnection.CreateTable<OfflineMixData>();
            SqLiteConnection.CreateTable<PlaySession>();
        }
    }
}

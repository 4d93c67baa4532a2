/*
 * Configures DatabaseInitializerBase for the radio database, supplying its name, target version 3,
 * the ordered schema upgrade steps and a row copy between two connections; the constructor hands
 * all of its arguments, with upgrade defaulting to true, to the base.
 */
using System.Collections.Generic;
using System.Linq;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Database.RadioData.DatabaseSchema;
using SQLite.Net;
using GarvaTo.Features.Database.RadioData.Internal.Types;
using SQLite.Net.Interop;

namespace GarvaTo.Features.Database.RadioData
{
    public class MusicDatabaseInitializer : DatabaseInitializerBase
    {
        /// <summary>
        /// Static so the version can be read without an instance; CurrentDatabaseVersion returns
        /// the same value.
        /// </summary>
        internal static int CurrentDbVersion
        {
            get { return 3; }
        }

        internal override int CurrentDatabaseVersion
        {
            get { return CurrentDbVersion; }
        }

        internal override string DatabaseName
        {
            get { return "GarvaTo"; }
        }

        internal override List<DatabaseSchemaUpdate> UpgradeSteps
        {
            get
            {
                // A new list is built on each read, with the steps in the order given.
                return new List<DatabaseSchemaUpdate>
                {
                    new InitialDatabaseSetup(),
                    new SeedParamsUpdate(),
                    new ArtistMixArtworkUpdate(),
                };
            }
        }

        /// <summary>
        /// Reads each of the six tables fully into a list, then inserts those rows into the
        /// destination; tables not named here are not copied.
        /// </summary>
        protected override void MigrateData(SQLiteConnection sourceConn, SQLiteConnection destinationConn)
        {
            destinationConn.InsertAll(sourceConn.Table<OfflineMixData>().ToList());
            destinationConn.InsertAll(sourceConn.Table<OfflineTrackData>().ToList());
            destinationConn.InsertAll(sourceConn.Table<ArtistMix>().ToList());
            destinationConn.InsertAll(sourceConn.Table<PlaySession>().ToList());
            destinationConn.InsertAll(sourceConn.Table<SkipEvent>().ToList());
            destinationConn.InsertAll(sourceConn.Table<DownloadManager>().ToList());
        }

        public MusicDatabaseInitializer(IDispatcher dispatcher, ISQLitePlatform platform, IFileOperations fileOperations, bool upgrade = true) : base(dispatcher, platform, fileOperations, upgrade)
        {
        }
    }
}

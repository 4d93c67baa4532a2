/*
 * Sets up the library SQLite database for the shared initializer base class. It supplies the
 * database name, schema version 8, and the list of schema upgrade steps. It also says how rows are
 * copied from one connection to another when data is migrated.
 */
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Database.LibraryData.DatabaseSchema;
using SQLite.Net;
using SQLite.Net.Interop;
using System.Collections.Generic;
using System.Linq;

namespace GarvaTo.Features.Database
{
    /// <summary>
    /// Handles database initialisation.
    /// </summary>
    public class LibraryDatabaseInitializer : DatabaseInitializerBase
    {
        internal override int CurrentDatabaseVersion
        {
            get { return 8; }
        }

        internal override string DatabaseName
        {
            get { return "LibraryData"; }
        }

        /// <summary>
        /// A new list is built on every read, and it always holds exactly one step,
        /// InitialDatabaseSetup.
        /// </summary>
        internal override List<DatabaseSchemaUpdate> UpgradeSteps
        {
            get
            {
                return new List<DatabaseSchemaUpdate>
                    {
                        new InitialDatabaseSetup()
                    };
            }
        }

        /// <summary>
        /// Copies every row of the eight library and playlist tables from the source connection
        /// into the destination. Each table is loaded fully into memory with ToList before its rows
        /// are inserted. The true argument asks InsertAll to run each table's inserts in one
        /// transaction.
        /// </summary>
        protected override void MigrateData(SQLiteConnection sourceConn, SQLiteConnection destinationConn)
        {
            // Copy across library data
            destinationConn.InsertAll(sourceConn.Table<LibraryInfo>().ToList(), true);
            destinationConn.InsertAll(sourceConn.Table<MetadataItem>().ToList(), true);
            destinationConn.InsertAll(sourceConn.Table<Song>().ToList(), true);
            destinationConn.InsertAll(sourceConn.Table<Album>().ToList(), true);
            destinationConn.InsertAll(sourceConn.Table<Artist>().ToList(), true);
            destinationConn.InsertAll(sourceConn.Table<Playlist>().ToList(), true);
            destinationConn.InsertAll(sourceConn.Table<PlaylistItem>().ToList(), true);
            destinationConn.InsertAll(sourceConn.Table<PlaylistMetadataItem>().ToList(), true);
        }

        /// <summary>
        /// Creates a new instance of the <see cref="LibraryDatabaseInitializer"/> class.
        /// </summary>
        /// <param name="dispatcher">The dispatcher.</param>
        /// <param name="platform">The platform.</param>
        /// <param name="fileOperations">The fileOperations.</param>
        public LibraryDatabaseInitializer(IDispatcher dispatcher, ISQLitePlatform platform, IFileOperations fileOperations, bool upgrade = true)
            : base(dispatcher, platform, fileOperations, upgrade)
        {
        }
    }
}

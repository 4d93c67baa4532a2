/*
 * Opens the music database and migrates it to the newest schema by running each pending upgrade
 * step in version order. If opening or migrating fails, it closes the connection, deletes the
 * database file and tries once more from scratch; a second failure reaches the caller. Pending
 * steps are chosen by comparing each step's target version with the SQLite user_version.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.RadioData.DatabaseSchema;
using GarvaTo.Features.SoftwareUpdate;
using GarvaTo.Features.Utilities.Logging;
using SQLite.Net;
using SQLite.Net.Interop;

namespace GarvaTo.Features.RadioData
{
    /// <summary>
    /// Ensures that a database connection has been initialized and the schema is up to date.
    /// </summary>
    public class MusicDatabaseInitializer
    {
        private readonly ISQLitePlatform _platform;
        private readonly IFileOperations _fileOperations;

        /// <summary>
        /// List order does not matter here; steps are sorted by VersionAfterUpdate before running.
        /// </summary>
        private static readonly System.Collections.Generic.List<DatabaseSchemaUpdate> UpgradeSteps = 
            new System.Collections.Generic.List<DatabaseSchemaUpdate>
            {
                new InitialDatabaseSetup(),
                new HighQualityOfflineUpdate(),
            };

        public MusicDatabaseInitializer ()
        {
            
        }

        public MusicDatabaseInitializer(ISQLitePlatform platform, IFileOperations fileOperations)
        {
            this._platform = platform;
            this._fileOperations = fileOperations;
        }
       
        public virtual async Task<SQLiteConnection> ObtainConnectionAsync()
        {
            SQLiteConnection sqlConnection = null;

            try
            {
                sqlConnection = CreateInitialConnection();
                PerformDatabaseInitialization(sqlConnection);
            }
            catch (Exception ex)
            {
                Logger.Error(this, "Encountered exception while initializing database: {0}", ex);

                // Closed before the file is deleted below.
                if (sqlConnection != null)
                {
                    sqlConnection.Close();
                    sqlConnection = null;
                }
            }

            // Also reached when CreateInitialConnection itself threw, leaving the connection null.
            if (sqlConnection == null)
            {
                Logger.Info(this, "Deleting database and reinitializing to hopefully sort this");

                await
                    this._fileOperations.DeleteAsync(this._fileOperations.CreateFullNativePath(DataUpgradeSettings.DatabaseFilename));

                // The retry is not guarded, so its exceptions propagate out.
                sqlConnection = CreateInitialConnection();
                PerformDatabaseInitialization(sqlConnection);
            }

            return sqlConnection;
        }

        private SQLiteConnection CreateInitialConnection()
        {
            // Create and ReadWrite make the file if missing, FullMutex serializes access across
            // threads, false keeps DateTime values as text, and lock waits last up to 500 ms.
            return new SQLiteConnection(
                this._platform,
                this._fileOperations.CreateFullNativePath(DataUpgradeSettings.DatabaseFilename),
                SQLiteOpenFlags.Create | SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.FullMutex,
                false)
            {
                BusyTimeout = TimeSpan.FromMilliseconds(500)
            };
        }

        private void PerformDatabaseInitialization(SQLiteConnection sqlConnection)
        {
                // The list is never empty, so Max does not throw.
                var latestSchemaVersion = UpgradeSteps.Max(x => x.VersionAfterUpdate);
                var currentSchemaVersion = sqlConnection.GetUserVersion();

                // Example: with stored version 1, only steps targeting above 1 run, in ascending
                // order; each commits separately, so a failure keeps earlier steps applied.
                if (currentSchemaVersion < latestSchemaVersion)
                {
                    foreach (var step in
                            UpgradeSteps
                                .Where(x => x.VersionAfterUpdate > currentSchemaVersion)
                                .OrderBy(x => x.VersionAfterUpdate))
                    {
                        step.PerformUpdates(sqlConnection);
                    }
                }
        }
    }
}

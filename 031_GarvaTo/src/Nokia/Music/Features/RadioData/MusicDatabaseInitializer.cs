using Cirrious.MvvmCross.Plugins.Sqlite;
using Nokia.Music.Features.RadioData.DatabaseSchema;
using Nokia.Music.Features.Utilities.Logging;
using Nokia.Music.Private.Serialisation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Nokia.Music.Features.RadioData
{
    /// <summary>
    /// For the cache system, we use a sqlite database for easy querying. In order to support upgrades from one
    /// version to another, we use a SchemaUpdateManager system. This class simply sets up the inital database
    /// and runs any updates against it.
    /// </summary>
    public class MusicDatabaseInitializer
    {
        readonly ISQLiteConnectionFactory _sqLiteConnectionFactory;
        readonly ISerialiser _serialiser;

        /// <summary>
        /// With this constructor both fields stay null, so ObtainConnectionAsync would throw on its
        /// first call.
        /// </summary>
        public MusicDatabaseInitializer() { }

        public MusicDatabaseInitializer(ISQLiteConnectionFactory sqLiteConnectionFactory, ISerialiser serialiser)
        {
            _sqLiteConnectionFactory = sqLiteConnectionFactory;
            _serialiser = serialiser;
        }

        /// <summary>
        /// The list of schema updates to do upon startup.
        /// </summary>
        static readonly List<DatabaseSchemaUpdate> UpgradeSteps = new List<DatabaseSchemaUpdate>()
        {
            new InitialDatabaseSetup(),
            new PlayMeAndOfflineSchemaUpdates(),
            new NoNameMixesSchemaUpdate(),
        };

        /// <summary>
        /// Obtains a sqlite connection with the music database.
        /// </summary>
        /// <returns>The connection. Note that the caller is responsible for closing it when done.</returns>
        public virtual async Task<ISQLiteConnection> ObtainConnectionAsync()
        {
            ISQLiteConnection connection = null;

            // Try to open the database
            try
            {
                // If the factory throws, connection stays null, which leads to the
                // delete-and-retry path below.
                connection = CreateInitialConnection();
                PerformDatabaseInitialization(connection);
            }
            catch (Exception ex)
            {
                // And catch any exceptions so that they don't disrupt the app flow
                Logger.Error(this, "Encountered exception while initializing database: {0}", ex);
                // If initialization fails after the open succeeded, the connection is closed and
                // cleared here, so the delete-and-retry block below runs.
                if (connection != null)
                {
                    connection.Close();
                    connection = null;
                }
            }

            // And if connection is still null (due to the above error), kill the database and start over
            if (connection == null)
            {
                Logger.Info(this, "Deleting database and reinitializing to hopefully sort this");
                // The whole file is deleted, so all stored mixes, skips, sessions and download
                // records are lost.
                await _serialiser.DeleteAsync(DatabaseConstants.MusicDatabaseFilename);

                // Retry opening it. Note that this will fail if it doesn't reinitialize correctly, as an
                // intentional crash point.
                connection = CreateInitialConnection();
                // Nothing catches an exception here, so a second failure propagates to the caller.
                PerformDatabaseInitialization(connection);
            }

            // The caller owns the returned connection and must close it.
            return connection;
        }

        ISQLiteConnection CreateInitialConnection()
        {
            return _sqLiteConnectionFactory.Create(DatabaseConstants.MusicDatabaseFilename);
        }

        void PerformDatabaseInitialization(ISQLiteConnection sqlConnection)
        {
            // The highest target version here is 3. A database already at or above it runs no
            // steps.
            var lastStep = UpgradeSteps.Max(x => x.VersionAfterUpdate);
            var currentVersion = sqlConnection.GetUserVersion();
            if (currentVersion < lastStep)
            {
                // Only steps with a version above the stored one are picked. For example, version
                // 1 selects the two steps that end at 3.
                var relevantSteps = UpgradeSteps.Where(x => x.VersionAfterUpdate > currentVersion)
                                                .OrderBy(x => x.VersionAfterUpdate);
                foreach (var databaseSchemaUpdate in relevantSteps)
                {
                    // Each step commits on its own, so a failure in a later step leaves the
                    // earlier steps and their versions committed.
                    databaseSchemaUpdate.PerformUpdates(sqlConnection);
                }
            }
        }
    }
}

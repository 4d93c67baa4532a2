namespace GarvaTo.Features.Database
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    using GarvaTo.Features.ClientSpecific;
    using GarvaTo.Features.Utilities;
    using GarvaTo.Features.Utilities.Logging;

    using SQLite.Net;
    using SQLite.Net.Interop;

    /// <summary>
    /// Base class for managing database initialisation requests.  Also handles shared functionality that will be useful for all services
    /// that want to consume a sqlite database.
    /// </summary>
    public abstract class DatabaseInitializerBase : InitialisableLockBase
    {
        #region Fields
        /// <summary>
        /// Static, so it is shared by every initializer subclass in the process: only one
        /// connection is created or handed out at a time across all databases.
        /// </summary>
        private static readonly object SqlConnectionLock = new object();

        private readonly ISQLitePlatform _platform;
        private readonly IFileOperations _fileOperations;
        private readonly DatabaseUpgradeCheck _dbUpgradeCheck;

        private SQLiteConnection _connection;

        /// <summary>
        /// Set when the last upgrade did not complete, so the old files are kept.
        /// </summary>
        private bool _upgradeFailed;

        /// <summary>
        /// Set from the constructor; when false, no create or upgrade steps run and the file is
        /// only opened with the Create flag, so a brand new file gets no schema.
        /// </summary>
        private bool _upgrade = true;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseInitializerBase"/> class.
        /// </summary>
        /// <param name="dispatcher">
        /// The dispatcher.
        /// </param>
        /// <param name="platform">
        /// The Sqlite platform object.
        /// </param>
        /// <param name="fileOperations">
        /// Object to inject file writing code.
        /// </param>
        /// <param name="upgrade">
        /// Flag to enable or disable checking for upgrades.
        /// </param>
        public DatabaseInitializerBase(IDispatcher dispatcher, ISQLitePlatform platform, IFileOperations fileOperations, bool upgrade)
            : base(dispatcher)
        {
            this._platform = platform;
            this._fileOperations = fileOperations;
            this._upgrade = upgrade;
            // The upgrade check shares the file operations so it resolves and lists files in the
            // same place the connections open them.
            _dbUpgradeCheck = new DatabaseUpgradeCheck(fileOperations);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the updates step.
        /// </summary>
        internal abstract List<DatabaseSchemaUpdate> UpgradeSteps { get; }

        internal abstract string DatabaseName { get; }
        /// <summary>
        /// Gets the current version of the database schema.  Used to work out if older database versions need upgrading
        /// </summary>
        internal abstract int CurrentDatabaseVersion { get; }

        /// <summary>
        /// Gets the filename.
        /// </summary>
        internal string Filename => this._dbUpgradeCheck.GetFilenamePattern(this.DatabaseName, this.CurrentDatabaseVersion.ToString());
        #endregion

        #region Methods
        /// <summary>
        /// The initialize core.
        /// </summary>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        protected override async Task<bool> InitialiseCore()
        {
            // Guards against repeating the upgrade and replacing an open connection if this runs
            // after initialisation has already completed.
            if (!this.IsInitialised)
            {
                // check for upgrade
                if (this._upgrade)
                {
                    await this.CheckForUpgrade();
                }

                // creates the db from scratch, or just makes a connection if everything's OK
                this._connection = this.CreateInitialConnection(this.Filename);
            }

            // Always reports success; failures inside creation and upgrade are logged and
            // swallowed rather than surfaced here.
            return true;
        }

        /// <summary>
        /// The obtain connection.
        /// </summary>
        /// <returns>
        /// The <see cref="SQLiteConnection"/>.
        /// </returns>
        public virtual SQLiteConnection ObtainConnection()
        {
            lock (SqlConnectionLock)
            {
                if (this._connection == null)
                {
                    // Initialisation is async, but callers need a connection synchronously.
                    // Running it on the thread pool and blocking keeps its continuations off the
                    // calling thread's context, which would otherwise deadlock while this thread
                    // waits.
                    Task.Run(async () =>
                    {
                        await this.InitialiseAsync();
                    }).Wait();
                }

                // Can still be null if initialisation did not set the connection, for example when
                // it reported already initialised without one.
                return this._connection;
            }
        }

        /// <summary>
        /// The delete database.
        /// </summary>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public async Task DeleteDatabase()
        {
            // Removes only the file for the current version; files for other versions stay on
            // disk.
            await this._fileOperations.DeleteAsync(this._fileOperations.CreateFullNativePath(this.Filename, false));
        }

        private SQLiteConnection CreateInitialConnection(string filename)
        {
            string filepath = this._fileOperations.CreateFullNativePath(filename, false);
            Logger.Debug(this, "Initialising Database at: {0}", filepath);
            // FullMutex lets one connection be used from several threads. The busy timeout makes a
            // locked database retry for up to one second before failing instead of failing at
            // once.
            return new SQLiteConnection(
                _platform,
                filepath,
                SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create | SQLiteOpenFlags.FullMutex,
                false)
                       {
                           BusyTimeout = TimeSpan.FromMilliseconds(1000)
                       };
        }

        private async Task CheckForUpgrade()
        {
            DatabaseUpgradeResult dbUpgradeResult = await this._dbUpgradeCheck.CheckForUpgrade(this.DatabaseName, this.CurrentDatabaseVersion);

            if (dbUpgradeResult.UpgradeState == DatabaseUpgradeState.NoPreviousDatabase)
            {
                // First initialisation - create new db
                this.CreateNewDatabase();
            }
            else if (dbUpgradeResult.UpgradeState == DatabaseUpgradeState.UpgradeRequired)
            {
                // The old files are kept when the upgrade below fails, so their data is not lost.
                this._upgradeFailed = false;
                this.UpgradeDatabase(dbUpgradeResult.VersionToUpgradeFrom, dbUpgradeResult.FilenameToUpgradeFrom);
                if (!this._upgradeFailed)
                {
                    this.ClearOldDbs(dbUpgradeResult.OldFilenamesToDelete);
                }
            }
        }

        // Creates a new, blank database
        private void CreateNewDatabase()
        {
            Logger.Critical(this, "No database to upgrade from creating new {0}", this.Filename);

            // need to make a new db,
            using (SQLiteConnection conn = this.CreateInitialConnection(this.Filename))
            {
                // Steps run in ascending version order however the list is built, since each step
                // may rely on the schema of the ones before it.
                foreach (DatabaseSchemaUpdate updateStep in this.UpgradeSteps.OrderBy(x => x.VersionAfterUpdate))
                {
                    try
                    {
                        updateStep.PerformUpdates(conn);
                    }
                    catch (Exception ex)
                    {
                        // A failing step is logged and the loop goes on, so later steps can run on
                        // a partly built schema and the user version is left at the last step that
                        // committed.
                        Logger.Error(this, "Failed on database upgrade step {0} - {1}", updateStep.VersionAfterUpdate, ex);
                    }
                }
            }

            Logger.Critical(this, "New database initialisation complete for: {0}", this.Filename);
        }

        /// <summary>
        /// Order matters: first build the new file with the full schema, then bring the old file up
        /// to the same schema, then copy rows across, so MigrateData sees matching tables on both
        /// sides.
        /// </summary>
        private void UpgradeDatabase(int versionToUpgradeFrom, string filenameToUpgradeFrom)
        {
            try
            {
                // we want ALL db changes to happen
                this.CreateNewDatabase();

                Logger.Critical(this, "Upgrading old database from {0} to {1}", versionToUpgradeFrom, this.CurrentDatabaseVersion);

                using (SQLiteConnection defaultConn = this.CreateInitialConnection(filenameToUpgradeFrom))
                using (SQLiteConnection newDatabaseConn = this.CreateInitialConnection(this.Filename))
                {
                    // run through all the update steps for the previous version to sync the schema.  Steps for the current version won't be needed
                    // because the db will already be up to date with these
                    foreach (DatabaseSchemaUpdate updateStep in this.UpgradeSteps.Where(x => x.VersionAfterUpdate > versionToUpgradeFrom).OrderBy(x => x.VersionAfterUpdate))
                    {
                        Logger.Critical(this, "Upgrade step:{0}", updateStep.VersionAfterUpdate);
                        // These steps change the old file itself, so if migration fails the old
                        // file is already at the newer schema.
                        updateStep.PerformUpdates(defaultConn);
                    }

                    // then migrate the data from one database to the other

                    Logger.Critical(this, "Migrating data from {0} to {1}", filenameToUpgradeFrom, this.Filename);

                    try
                    {
                        // The copy goes into one transaction so a failure part way leaves the new
                        // file with its empty schema rather than a partial copy.
                        newDatabaseConn.BeginTransaction();
                        this.MigrateData(defaultConn, newDatabaseConn);
                        newDatabaseConn.Commit();
                    }
                    catch (Exception ex)
                    {
                        Logger.Critical(this, "Failed to migrate data. Rolling back. Error:{0}", ex);
                        newDatabaseConn.Rollback();
                        this._upgradeFailed = true;
                    }

                    Logger.Critical(this, "Data migration complete");
                }
            }
            catch (Exception ex)
            {
                this._upgradeFailed = true;
                Logger.Error(this, "Database upgrade failed:{0}", ex);
            }
        }

        private void ClearOldDbs(List<string> oldFilenamesToDelete)
        {
            // and delete the files.
            foreach (string filename in oldFilenamesToDelete)
            {
                try
                {
                    // The returned task is not awaited, so only exceptions thrown before it starts
                    // reach this catch; later failures are not logged here.
                    this._fileOperations.DeleteAsync(filename);
                }
                catch (Exception ex)
                {
                    Logger.Info(this, "Tried to delete {0}, but failed with: {1}", filename, ex);
                }
            }
        }

        /// <summary>
        /// Called with both files already at the current schema and the destination inside an open
        /// transaction; do not commit or roll back the destination here.
        /// </summary>
        protected abstract void MigrateData(SQLiteConnection sourceConn, SQLiteConnection destinationConn);
        #endregion
    }
}

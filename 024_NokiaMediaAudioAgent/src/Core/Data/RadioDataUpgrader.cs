/*
 * Brings the radio database file in isolated storage up to the current schema version while
 * holding the lock from BeginLock. IsCreateDatabaseRequired checks whether the file exists and
 * reads its version. Through PerformRequiredUpgrades it either runs the ordered upgrade steps or,
 * when the version is too old, deletes the file. After a deletion, or when no file exists,
 * EnsureCorrectDatabaseVersionExists creates the database and clears live tiles. DbException is
 * passed up to the caller, while other failures during the check are treated as a corrupt file to
 * delete and recreate.
 */
namespace Nokia.Media.AudioAgent.Core.Data
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.IO.IsolatedStorage;
    using System.Linq;
    using Microsoft.Phone.Data.Linq;
    using Nokia.Media.AudioAgent.Core.Data.Types;
    using Nokia.Media.AudioAgent.Core.Models.Logging;
    using Nokia.Media.AudioAgent.Core.Data.UpgradeClasses;
    using Nokia.Media.AudioAgent.Core.DependencyInjection;
    using Nokia.Utilities.Logging;
    using Nokia.Utilities.Phone.LiveTiles;
    using System.Data.Common;
    using Nokia.Media.AudioAgent.Core.Debugging;


    public class RadioDataUpgrader
    {
        /// <summary>
        /// Example: a stored version of 69 is below the minimum of 70, so the database is deleted
        /// and rebuilt. Version 70 runs both steps, 71 runs only the 71-to-72 step, and 72 needs
        /// nothing.
        /// </summary>
        private const int CurrentSchemaVersion = 72;
        private const int MinimumSchemaSchemaVersion = 70;
        /// <summary>
        /// A step is picked when the stored version is below its VersionAfterUpdate, and steps run
        /// sorted by that value, so the list order here does not matter.
        /// </summary>
        private static readonly List<DatabaseSchemaUpdate> UpgradeSteps = new List<DatabaseSchemaUpdate>
                                                                                  {
                                                                                      new DatabaseUpdate70To71(),
                                                                                      new DatabaseUpdate71To72()
                                                                                  };


        internal static void EnsureCorrectDatabaseVersionExists(RadioDataContext radioDataContext, 
            IMusicClientLogger clientLogger, ILiveTileManager liveTileManager)
        {
            // The lock covers the whole check, delete, create and version stamp, so no other
            // holder of the mutex sees a half-built file.
            using (radioDataContext.BeginLock())
            {
                DatabaseSchemaUpdater schemaUpdater;
                // schemaUpdater comes back null when the file was missing or has just been
                // deleted, so it must be reassigned below before the version comparison reads it.
                if (IsCreateDatabaseRequired(radioDataContext, out schemaUpdater, clientLogger))
                {
                    RadioDebug.WriteText("EnsureCorrectDatabaseVersionExists: Require to create database.");
                    // Database does not exist yet, we create it and set the correct schema version on it.
                    radioDataContext.CreateDatabase();
                    // A fresh updater is needed because the previous one, if any, belonged to the
                    // file that was deleted.
                    schemaUpdater = radioDataContext.CreateDatabaseSchemaUpdater();
                    RadioDebug.WriteText("Clearing all live tiles.");
                    liveTileManager.ClearLiveTiles();
                }

                // Reached both after upgrade steps and after a fresh create; Execute writes the
                // new version number, so the next run skips the upgrade steps.
                if (schemaUpdater.DatabaseSchemaVersion != CurrentSchemaVersion)
                {
                    // Update the database to the schema version we require.
                    schemaUpdater.DatabaseSchemaVersion = CurrentSchemaVersion;
                    schemaUpdater.Execute();

                    // The audio caches do not work yet with the new schema.
                    Kernel_MediaCache.Get(0).CleanUpMedia();
                }
            }
        }

        /// <summary>
        /// Tries the DataContext delete first; if that throws, or the file is not found by that
        /// name, it falls back to a raw file delete.
        /// </summary>
        private static void DeleteDatabase(RadioDataContext radioDataContext, IMusicClientLogger clientLogger)
        {
            using (var store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                // On the first run this should delete the database from isolated storage, 
                // it normally still fails with DatabaseFileFormatException
                // so a second version of it tries to delete the database via the file handle

                var success = false;
                try
                {
                    // When the file is not found, success stays false, so the raw delete below is
                    // still attempted.
                    if (store.FileExists(radioDataContext.Filename))
                    {
                        RadioDebug.WriteText("EnsureCorrectDatabaseVersionExists: Database file exist in isolated storage. Attempting to delete file.");
                        radioDataContext.DeleteDatabase();
                        success = true;
                        RadioDebug.WriteText("EnsureCorrectDatabaseVersionExists: Attempt to delete database succeeded.");
                    }
                }
                catch (Exception ex)
                {
                    if (clientLogger != null)
                    {
                        // Failures are logged and swallowed so the raw file delete can still run.
                        clientLogger.LogAsync(ex, ClientLogCategory.KnownException, false, new KeyValuePair<string, string>("Action", "Upgrading database"));
                    }
                }

                if (!success)
                {
                    // It really just failed - there is no way to recover from it 
                    if (!TryDeleteDatabaseFile(radioDataContext.Filename, clientLogger))
                    {
                        Logger.Error("RadioDataUpgrader", "Couldn't even delete the database file :(");
                        // Returning here leaves the offline radio folder untouched, and the caller
                        // still goes on to create a database.
                        return;
                    }
                }

                // Clean out all offline radio stations as they are no longer part of the database
                try
                {
                    // Errors while clearing the folder are only logged, so the caller still
                    // proceeds to create the database.
                    EradicateFolder(store, RadioDataContext.OfflineRadioFolder);
                }
                catch (Exception ex)
                {
                    if (clientLogger != null)
                    {
                        clientLogger.LogAsync(ex, ClientLogCategory.KnownException, false, new KeyValuePair<string, string>("Action", "Upgrading database"));
                    }
                }
            }
        }

        /// <summary>
        /// Removes files first, then recurses into subfolders, and deletes the folder last, because
        /// isolated storage only removes an empty directory.
        /// </summary>
        private static void EradicateFolder(IsolatedStorageFile store, string folderName)
        {
            if (store.DirectoryExists(folderName))
            {
                // GetFileNames returns bare names, so each is joined with the folder path before
                // deletion.
                foreach (var file in store.GetFileNames(folderName + "/*").Select(f => Path.Combine(folderName, f)))
                {
                    store.DeleteFile(file);
                }

                foreach (var folder in store.GetDirectoryNames(folderName + "/*").Select(f => Path.Combine(folderName, f)))
                {
                    EradicateFolder(store, folder);
                }

                store.DeleteDirectory(folderName);
            }
        }

        /// <summary>
        /// Legacy code to determind what schema version a database was: 
        /// PLEASE DO NOT UPDATE THIS METHOD. Keeps in here to allow backwards versioning.
        /// </summary>
        private static int GetDatabaseSchemaVersion(RadioDataContext dataContextBase, DatabaseSchemaUpdater schemaUpdater)
        {
            var schemaVersion = schemaUpdater.DatabaseSchemaVersion;
            // A zero version from the updater means the version was never stamped, so the value is
            // read from the RadioSchemaData table instead.
            if (schemaVersion == 0)
            {
                // Any exception thrown here, such as from more than one schema row, reaches the
                // general catch in IsCreateDatabaseRequired and causes the file to be deleted.
                var schemaData = dataContextBase.GetTable<RadioSchemaData>().OrderBy(s => s.Id).SingleOrDefault();
                schemaVersion = schemaData.DatabaseSchemaVersion;

            }
            return schemaVersion;
        }

        private static bool IsCreateDatabaseRequired(RadioDataContext radioDataContext, out DatabaseSchemaUpdater schemaUpdater, IMusicClientLogger clientLogger)
        {
            schemaUpdater = null;
            var shouldCreateDatabase = !radioDataContext.DatabaseExists(); 

            if (!shouldCreateDatabase)
            {
                RadioDebug.WriteText("EnsureCorrectDatabaseVersionExists: Database already exists.");
                // The database already exists which means we need to compare its version to the version we require.
                try
                {
                    // Creating the updater also reads the file, so a corrupt file can fail here
                    // rather than later.
                    schemaUpdater = radioDataContext.CreateDatabaseSchemaUpdater();

                    // True only when the stored version was below the minimum and the file has
                    // already been deleted.
                    shouldCreateDatabase = PerformRequiredUpgrades(radioDataContext, schemaUpdater, clientLogger);
                }
                catch (DbException)
                {
                    // Rethrown so the factory's catch can give up on this file and build a new
                    // database under the next file index.
                    throw;
                }
                catch (Exception ex)
                {
                    if (clientLogger != null)
                    {
                        var exceptionContext = new KeyValuePair<string, string>("Exception context", "Unable to check current database schema version.");
                        clientLogger.LogAsync(ex, ClientLogCategory.KnownException, false, exceptionContext);
                    }

                    RadioDebug.WriteText(string.Format("EnsureCorrectDatabaseVersionExists: Unable to check current database schema version. {0}", ex.Message));

                    // database file corrupt, remove it 
                    DeleteDatabase(radioDataContext, clientLogger);
                    shouldCreateDatabase = true;
                }
            }
            return shouldCreateDatabase;
        }

        private static bool PerformRequiredUpgrades(RadioDataContext radioDataContext, DatabaseSchemaUpdater schemaUpdater, IMusicClientLogger clientLogger)
        {
            // Get the current schema version safely.
            var schemaVersion = GetDatabaseSchemaVersion(radioDataContext, schemaUpdater);
            // A version at or above the minimum is kept and upgraded; a lower one is deleted.
            var shouldCreateDatabase = schemaVersion < MinimumSchemaSchemaVersion;
            if (!shouldCreateDatabase)
            {
                // Perform all required upgrades.
                foreach (var updateStep in UpgradeSteps.Where(x => schemaVersion < x.VersionAfterUpdate).OrderBy(x => x.VersionAfterUpdate))
                {
                    try
                    {
                        updateStep.PerformUpdates(radioDataContext);
                    }
                    catch (Exception ex)
                    {
                        // The wrapper is a plain Exception even when the inner one is a
                        // DbException, so a failed step lands in the general catch above and leads
                        // to deletion rather than a new file index.
                        throw new Exception("Encountered exception when trying to upgrade database to version " + updateStep.VersionAfterUpdate, ex);
                    }
                }
            }
            else
            {
                var message =
                    string.Format(
                        "EnsureCorrectDatabaseVersionExists: Deleting database due to out of date schema. Schema version {0}", schemaVersion);

                if (clientLogger != null)
                {
                    // The logger is optional here, so it is checked before each use.
                    clientLogger.LogInfoAsync(message, ClientLogCategory.Information);
                }

                RadioDebug.WriteText(message);

                // The schema is too old to upgrade, we need to delete the database and recreate it.
                DeleteDatabase(radioDataContext, clientLogger);
            }
            return shouldCreateDatabase;
        }

        /// <summary>
        /// Returns true only when the raw delete succeeds; any failure is logged and reported as
        /// false, so the caller can stop early.
        /// </summary>
        private static bool TryDeleteDatabaseFile(string filename, IMusicClientLogger clientLogger)
        {
            try
            {
                using (var store = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    // Deletes by filename alone, without the DataContext, so it can still run when
                    // the DataContext delete has thrown.
                    store.DeleteFile(filename);
                    return true;
                }
            }
            catch (Exception ex)
            {
                if (clientLogger != null)
                {
                    clientLogger.LogAsync(ex, ClientLogCategory.KnownException, false, new KeyValuePair<string, string>("Action", "Upgrading database"));
                }

                return false;
            }
        }
    }
}

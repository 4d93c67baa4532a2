/*
 * Decides whether a versioned database file must be created, upgraded or left alone, using root
 * files named like name_vN.dat. CheckForUpgrade first looks for the file of the current version.
 * If that file is missing, FindExistingDatabaseVersions scans the root filenames with a regex
 * built from the same pattern, and PullVersionNumberFromName parses each version number. The
 * result carries the newest version found, its filename, and the filenames of all versions found
 * as the list to delete.
 */
using System;
using System.Linq;
using GarvaTo.Features.Utilities.Logging;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using GarvaTo.Features.ClientSpecific;

namespace GarvaTo.Features
{
    public class DatabaseUpgradeCheck
    {
        private const string FilenameSeperator = "_v";
        private const string FilenameExtension = ".dat";
        
        private readonly IFileOperations _fileOperations;

        public DatabaseUpgradeCheck(IFileOperations fileOps)
        {
            _fileOperations = fileOps;
        }

        /// <summary>
        /// Builds name + "_v" + version + ".dat", so library and 3 give library_v3.dat.
        /// FindExistingDatabaseVersions passes a regex capture group as the version to reuse this
        /// layout.
        /// </summary>
        public string GetFilenamePattern(string databaseName, string version)
        {
            return string.Format("{0}{1}{2}{3}", databaseName, FilenameSeperator, version, FilenameExtension);
        }

        public async Task<DatabaseUpgradeResult> CheckForUpgrade(string databaseName, int currentVersion)
        {
            // e.g. library_v3.dat

            var filename = GetFilenamePattern(databaseName, currentVersion.ToString());

            var nativePath = _fileOperations.CreateFullNativePath(filename, false);

            Logger.Debug(this, "Checking if database {0} exists", nativePath);

            var currentDatabaseExists = await _fileOperations.ExistsAsync(nativePath);

            if (currentDatabaseExists)
            {
                // Our current database exists so we don't need to do anything.
                Logger.Debug(this, "Database {0} found. No upgrade required.", filename);
                // The other fields stay at their defaults here, because only the upgrade
                // constructor sets them.
                return new DatabaseUpgradeResult(DatabaseUpgradeState.NoUpgradeRequired);
            }

            // Our current database doesn't exist. This means that we either need to upgrade an existing database
            // or create a brand new one (potentially deleting old versions)

            Logger.Critical(this, "Database {0} missing. Needs to be created or upgraded.", filename);

            var existingVersions = await FindExistingDatabaseVersions(databaseName);

            // No matching file in the root means a fresh install, so the caller creates the
            // database from scratch.
            if (existingVersions.Count == 0)
            {
               Logger.Critical(this, "No database to upgrade from creating new {0}", filename);

                // This is a complete new install - an easy case
                return new DatabaseUpgradeResult(DatabaseUpgradeState.NoDatabase);
            }

            // The newest existing version is the source. For example, found versions 1 and 2 with
            // current version 3 give an upgrade from library_v2.dat. The delete list holds every
            // found file, including that source.
            var latestVersion = existingVersions.OrderByDescending(x => x).First();

            // Otherwise this is an upgrade from the latest existing version:
            return new DatabaseUpgradeResult(latestVersion, GetFilenamePattern(databaseName, latestVersion.ToString()), existingVersions.Select(x => GetFilenamePattern(databaseName, x.ToString())).ToList());
        }

        private async Task<List<int>> FindExistingDatabaseVersions(string databaseName)
        {
            // To find the implemented versions: we build a regex

            var pattern = GetFilenamePattern(databaseName, "([0-9]+)");

            // IgnoreCase lets names that differ only in letter case match. The pattern is
            // unanchored, so a match anywhere in a filename counts.
            var regexp = new Regex(pattern, RegexOptions.IgnoreCase);
            
            var rootFilenames = await _fileOperations.FetchFilesInRootAsync();

            var existingVersions = new List<int>();

            foreach (var filename in rootFilenames.Where(x => regexp.IsMatch(x)))
            {
                Logger.Critical(this, "Identified existing database: {0}", filename);
                PullVersionNumberFromName(filename, existingVersions);
            }

            return existingVersions;
        }

        /// <summary>
        /// Takes the text between the first "_v" and the next ".dat", so library_v23.dat gives
        /// "23". Text that does not parse as an int is skipped instead of added.
        /// </summary>
        private static void PullVersionNumberFromName(string fname, List<int> versions)
        {
            // e.g. library_v23.dat
            var startIndex = fname.IndexOf(FilenameSeperator, 0) + FilenameSeperator.Length;
            var finishIndex = fname.IndexOf(FilenameExtension, startIndex);

            var substring = fname.Substring(startIndex, (finishIndex - startIndex));

            int version;
            if (int.TryParse(substring, out version))
            {
                versions.Add(version);
            }
        }
    }

    /// <summary>
    /// Carries the outcome of the check. For NoUpgradeRequired and NoDatabase, VersionToUpgradeFrom
    /// stays 0 and both filename members stay null.
    /// </summary>
    public class DatabaseUpgradeResult
    {
        public DatabaseUpgradeState UpgradeState { get; }
        public int VersionToUpgradeFrom { get; }
        public string FilenameToUpgradeFrom { get; }

        public List<string> OldFilenamesToDelete { get; }

        public DatabaseUpgradeResult(DatabaseUpgradeState state)
        {
            UpgradeState = state;
        }

        public DatabaseUpgradeResult(int versionToUpgradeFrom, string filenameToUpgradeFrom, List<string> oldFilenames) : this(DatabaseUpgradeState.UpgradeRequired)
        {
            VersionToUpgradeFrom = versionToUpgradeFrom;
            FilenameToUpgradeFrom = filenameToUpgradeFrom;
            OldFilenamesToDelete = oldFilenames;
        }

    }

}

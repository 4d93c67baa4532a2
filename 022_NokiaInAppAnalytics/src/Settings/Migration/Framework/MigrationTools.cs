namespace Nokia.InAppAnalytics.Internal.Settings.Migration.Framework
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.IO;
    using System.IO.IsolatedStorage;
    using System.Reflection;
    using Common = Nokia.InAppAnalytics.Common;

    /// <summary>
    /// Helper operations used by the migration steps to update the stored
    /// analytics version and to remove data files and settings of previous versions
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance", Justification = "This is a significant component and it is expected to need more inheritance as it evolves")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "This is a significant component and it is expected to need more coupling as it evolves")]
    internal static class MigrationTools
    {
        #region Constants
        /// <summary>
        /// Contains the search pattern used to find the analytics data files
        /// </summary>
        private const string ANALYTICS_EVENT_DATA_FILE_PREFIX_SEARCH = "analytics-*";

        /// <summary>
        /// Folder in isolated storage that holds the analytics data files
        /// </summary>
        private const string ANALYTICS_FOLDER_NAME = "analytics";

        /// <summary>
        /// Settings key that holds the analytics version
        /// </summary>
        private const string KEY_API_VERSION = "analytics-api-version";

        /// <summary>
        /// Prefix of all analytics settings keys
        /// </summary>
        private const string ANALYTICS_KEY_PREFIX = "analytics-";

        /// <summary>
        /// Log pattern for entering a method
        /// </summary>
        private const string PATTERN_LOG_KO_PLUS = "{0} +";

        /// <summary>
        /// Log pattern for leaving a method
        /// </summary>
        private const string PATTERN_LOG_KO_MINUS = "{0} -";

        /// <summary>
        /// Log pattern for an exception caught in a method
        /// </summary>
        private const string PATTERN_LOG_FULL_EXCEPTION_INFO = "{0} > There was an exception > message: '{1}', stack trace: '{2}'";

        /// <summary>
        /// The settings are one application-wide dictionary. Changes made through this field last
        /// beyond the current run only once Save is called.
        /// </summary>
        private static readonly IsolatedStorageSettings TheApplicationSettings = IsolatedStorageSettings.ApplicationSettings;
        #endregion

        #region Data Migration
        /// <summary>
        /// Updates the version of analytics to be upgraded
        /// </summary>
        /// <param name="version">Version to set into the settings</param>
        public static void UpdateAnalyticsVersion(Version version)
        {
            //// First we prepare the version
            if (TheApplicationSettings.Contains(KEY_API_VERSION))
            {
                // IsolatedStorageSettings.Add throws on a key that already exists, so the old
                // value is removed first. version must not be null.
                TheApplicationSettings.Remove(KEY_API_VERSION);
            }

            // Stored as a string, for example "2.1.2" from Version.ToString(), not as a Version
            // object.
            TheApplicationSettings.Add(KEY_API_VERSION, version.ToString());
            // Without Save, the new version exists only in memory and is lost when the application
            // ends.
            TheApplicationSettings.Save();
        }

        /// <summary>
        /// Removes all data files from isolated storage.
        /// If the were modified we must upgrade them because we don't know their integrity
        /// </summary>
        public static void DeleteDataFiles()
        {
            Common.LogMessage(string.Format(CultureInfo.InvariantCulture, PATTERN_LOG_KO_PLUS, MethodInfo.GetCurrentMethod().Name), true);
            try
            {
                // Only files in the analytics folder whose names match "analytics-*" are listed.
                // Other files in isolated storage are left alone.
                using (IsolatedStorageFile isoStoreFile = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    // A missing folder means there is nothing to delete, and the method returns
                    // with no error.
                    if (isoStoreFile.DirectoryExists(ANALYTICS_FOLDER_NAME))
                    {
                        // Get a list of the files..
                        List<string> filesInIsoStorage
                            = new List<string>(isoStoreFile.GetFileNames(Path.Combine(ANALYTICS_FOLDER_NAME, ANALYTICS_EVENT_DATA_FILE_PREFIX_SEARCH)));

                        // And remove the files
                        filesInIsoStorage.ForEach(file => isoStoreFile.DeleteFile(Path.Combine(ANALYTICS_FOLDER_NAME, file)));
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed. The migration continues, and the caller
                // cannot tell whether data files remain.
                Common.LogMessage(string.Format(CultureInfo.InvariantCulture, PATTERN_LOG_FULL_EXCEPTION_INFO, MethodInfo.GetCurrentMethod().Name, ex.Message, ex.StackTrace), true);
            }

            Common.LogMessage(string.Format(CultureInfo.InvariantCulture, PATTERN_LOG_KO_MINUS, MethodInfo.GetCurrentMethod().Name), true);
        }

        /// <summary>
        /// Deletes all analytics settings to remove any trace of previous versions
        /// </summary>
        public static void RemoveAllAnalyticsSettings()
        {
            Common.LogMessage(string.Format(CultureInfo.InvariantCulture, PATTERN_LOG_KO_PLUS, MethodInfo.GetCurrentMethod().Name), true);
            try
            {
                using (IsolatedStorageFile.GetUserStoreForApplication())
                {
                    // Get a list of the settings..
                    List<string> settingsToRemove = new List<string>();
                    // Keys are collected first and removed afterwards, because removing entries
                    // while enumerating the settings would break the enumeration.
                    foreach (var element in TheApplicationSettings)
                    {
                        // KEY_API_VERSION also starts with "analytics-", so the stored version is
                        // removed too. Call UpdateAnalyticsVersion after this method, not before
                        // it.
                        if (element.Key.StartsWith(ANALYTICS_KEY_PREFIX, StringComparison.CurrentCulture))
                        {
                            settingsToRemove.Add(element.Key);
                        }
                    }

                    // With no matching keys, nothing is removed and Save is skipped.
                    if (settingsToRemove.Count > 0)
                    {
                        foreach (string key in settingsToRemove)
                        {
                            if (TheApplicationSettings.Contains(key))
                            {
                                TheApplicationSettings.Remove(key);
                            }
                        }

                        TheApplicationSettings.Save();
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed. Removals made before the failure may stay
                // unsaved, because Save is then not reached.
                Common.LogMessage(string.Format(CultureInfo.InvariantCulture, PATTERN_LOG_FULL_EXCEPTION_INFO, MethodInfo.GetCurrentMethod().Name, ex.Message, ex.StackTrace), true);
            }

            Common.LogMessage(string.Format(CultureInfo.InvariantCulture, PATTERN_LOG_KO_MINUS, MethodInfo.GetCurrentMethod().Name), true);
        }

        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.IO.IsolatedStorage;
using System.Runtime.Serialization;

using Nokia.InAppAnalytics.Internal.Constants;
using Nokia.InAppAnalytics.Internal.Logging;
using Nokia.InAppAnalytics.Internal.Serialization;

namespace Nokia.InAppAnalytics.Internal.Storage.Private
{
    /// <summary>
    /// Isolated storage accessor, only a new copy should be created each time it's used in a different thread/function
    /// </summary>
    internal class Store
    {
        #region Static members

        // search pattern for all analytics data files
        private const string AnalyticsEventDataFilePrefixSearch = "analytics-*";

        // lock object for the store, do not access outside of locked region obviously
        private static readonly Object TheStorageLock = new Object();

       #endregion // Static members

        #region Static methods

        /// <summary>
        /// Clears all data files from the specified directory. If an exception is thrown for a file
        /// then that file is not deleted.
        /// </summary>
        /// <param name="directory">the directory to clear of data files</param>
        /// <returns>the number of files deleted.</returns>
        public static int ClearCache(string directory)
        {
            LoggingManager.InfoEntry(LogCategory.Store, "dir: {0}", directory);

            // The count only covers files that were found and deleted without error.
            int deleteCount = 0;
            lock (TheStorageLock)
            {
                // list all files with the data file name prefix. The template parameter should be empty
                IList<string> analyticsDataFileLocations = GetCacheFiles(directory, AnalyticsEventDataFilePrefixSearch);
                // Files are listed and deleted under the same lock, so no other store operation
                // can add or remove a file in between.
                deleteCount = ClearFilesFromCache(directory, analyticsDataFileLocations);
            }

            LoggingManager.InfoExit(LogCategory.Store, "dir: {0}", directory);
            return deleteCount;
        }

        /// <summary>
        /// Clears the specified files from the specified directory.
        /// </summary>
        /// <param name="directory">the directory to clear of files</param>
        /// <param name="cacheFiles">the cache files to delete</param>
        /// <returns>the number of files deleted.</returns>
        public static int ClearFilesFromCache(string directory, IEnumerable<string> cacheFiles)
        {
            LoggingManager.InfoEntry(LogCategory.Store, "dir: {0}", directory);

            int deleteCount = 0;
            // A null list deletes nothing and returns 0.
            if (cacheFiles != null)
            {
                deleteCount = DeleteFiles(directory, cacheFiles);
            }

            LoggingManager.InfoExit(LogCategory.Store, "dir: {0}", directory);
            return deleteCount;
        }

        /// <summary>
        /// Gets all cache files matching the search format and template parameter specified
        /// </summary>
        /// <param name="directory">the directory where the cache files are</param>
        /// <param name="format">the search format to query the cache with</param>
        /// <param name="templateParam">the template parameter to use. If this is null the format must not contain a parameter</param>
        /// <returns>the list of files matching the query</returns>
        public static IList<string> GetCacheFiles(string directory, string format, string templateParam = null)
        {
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                // The directory is created before the arguments are checked. A null or empty
                // directory therefore fails inside the storage call rather than with the
                // ArgumentNullException below.
                EnsureDirectoryExists(store, directory);
            }
            
            if (string.IsNullOrEmpty(directory))
            {
                throw new ArgumentNullException("directory");
            }
            
            if (string.IsNullOrEmpty(format))
            {
                throw new ArgumentNullException("format");
            }

            List<string> fileNames = null;
            if (string.IsNullOrEmpty(templateParam))
            {
                string searchParam = Path.Combine(directory, format);
                // This storage handle is never disposed, unlike the one above.
                string[] fileNamesAsArray = IsolatedStorageFile.GetUserStoreForApplication().GetFileNames(searchParam);
                fileNames = new List<string>(fileNamesAsArray);
            }
            else
            {
                // The format must take the template parameter as {0}. A format whose placeholders
                // go beyond the given argument throws FormatException.
                string filter = string.Format(format, templateParam);
                string searchParam = Path.Combine(directory, filter);
                string[] fileNamesAsArray = IsolatedStorageFile.GetUserStoreForApplication().GetFileNames(searchParam);
                fileNames = new List<string>(fileNamesAsArray);
            }
            // Names are sorted ordinally by the list's default comparer. With timestamp-based
            // names, this puts the files oldest first.
            fileNames.Sort();

            return fileNames;
        }

        /// <summary>
        /// Clears the specified files from the specified directory. If an exception is thrown for a file
        /// then that file is not deleted.
        /// </summary>
        /// <param name="directory">the directory to clear of files</param>
        /// <param name="searchFormat">the search option for finding files to remove</param>
        /// <param name="agedInMonths">the age limit in months check for removal</param>
        /// <param name="templateParam">the template parameter to use</param>
        /// <returns>the number of files deleted.</returns>
        public static int ClearFilesFromCache(string directory, string searchFormat, int agedInMonths, string templateParam)
        {
            LoggingManager.InfoEntry(LogCategory.Store, "dir: {0}, searchFormat: {1}", directory, searchFormat);

            int deleteCount = 0;
            // The lock is reentrant for the same thread. The nested locks in GetCacheFiles'
            // callers and DeleteFiles therefore do not deadlock here.
            lock (TheStorageLock)
            {
                IList<string> analyticsDataFileLocations = GetCacheFiles(directory, searchFormat, templateParam);
                deleteCount = DeleteFiles(directory, analyticsDataFileLocations, agedInMonths);
            }

            LoggingManager.InfoExit(LogCategory.Store, "dir: {0}, searchFormat: {1}", directory, searchFormat);
            return deleteCount;
        }

        /// <summary>
        /// Checks if the specified directory exists
        /// </summary>
        /// <param name="directory">the directory to check for existance</param>
        /// <returns>TRUE if the specified path refers to an existing directory; otherwise FALSE</returns>
        public static bool DirectoryExists(string directory)
        {
            LoggingManager.InfoEntry(LogCategory.Store, "dir: {0}", directory);
            if (string.IsNullOrEmpty(directory))
            {
                throw new ArgumentNullException("directory");
            }

            bool result = false;

            lock (TheStorageLock)
            {
                using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    result = store.DirectoryExists(directory);
                }
            }

            LoggingManager.InfoExit(LogCategory.Store, "dir: {0}, exists: {1}", directory, result);
            return result;
        }

        /// <summary>
        /// Checks if the specified file exists
        /// </summary>
        /// <param name="directory">the full path to the directory where the cache file fiels are stored</param>
        /// <param name="cacheFileName">the name of the file to attempt to read</param>
        /// <returns>TRUE if the specified path refers to an existing file; otherwise FALSE</returns>
        public static bool FileExists(string directory, string cacheFileName)
        {
            LoggingManager.InfoEntry(LogCategory.Store, "dir: {0}, file: {1}", directory, cacheFileName);
            bool result = false;

            if (string.IsNullOrEmpty(cacheFileName))
            {
                throw new ArgumentNullException("cacheFileName");
            }
            
            if (string.IsNullOrEmpty(directory))
            {
                throw new ArgumentNullException("directory");
            }

            lock (TheStorageLock)
            {
                using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    result = FileExists(store, directory, cacheFileName);
                }
            }

            LoggingManager.InfoExit(LogCategory.Store, "dir: {0}, file: {1}, exists: {2}", directory, cacheFileName, result);
            return result;
        }

        /// <summary>
        /// Reads the specified file from disk
        /// </summary>
        /// <param name="directory">the full path to the directory where the cache file fiels are stored</param>
        /// <param name="cacheFileName">the name of the file to attempt to read</param>
        /// <returns>a byte array containing the data read</returns>
        public static byte[] ReadCacheFile(string directory, string cacheFileName)
        {
            LoggingManager.InfoEntry(LogCategory.Store, "dir: {0}, file: {1}", directory, cacheFileName);
            if (string.IsNullOrEmpty(cacheFileName))
            {
                throw new ArgumentNullException("cacheFileName");
            }

            if (string.IsNullOrEmpty(directory))
            {
                throw new ArgumentNullException("directory");
            }

            byte[] fileData = null;
            lock (TheStorageLock)
            {
                using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    EnsureDirectoryExists(store, directory);
                    string fullCacheFilename = Path.Combine(directory, cacheFileName);

                    bool exists = store.FileExists(fullCacheFilename);
                    if (!exists)
                    {
                        throw new FileNotFoundException("AnalyticsCache file " + fullCacheFilename + " not found");
                    }

                    using (IsolatedStorageFileStream stream = store.OpenFile(fullCacheFilename, FileMode.Open, FileAccess.Read))
                    {
                        if (!stream.CanRead)
                        {
                            throw new AnalyticsStoreException("The cache file " + fullCacheFilename + "cannot be read");
                        }

                        fileData = new byte[stream.Length];
                        // A single Read call is assumed to fill the whole buffer. The cast to int
                        // limits files to about 2 GB.
                        stream.Read(fileData, 0, (int)stream.Length);
                        stream.Close();
                    }
                }
            }

            LoggingManager.InfoExit(LogCategory.Store, "dir: {0}, file: {1}, read {2} bytes", directory, cacheFileName, fileData != null ? fileData.Length.ToString() : "N/A");
            return fileData;
        }

        /// <summary>
        /// Reads the specified file from disk into an object
        /// </summary>
        /// <param name="directory">the full path to the directory where the cache file fiels are stored</param>
        /// <param name="cacheFileName">the name of the file to attempt to read</param>
        /// <param name="objectSink">the object to read the data into</param>
        public static void ReadCacheFile(string directory, string cacheFileName, object objectSink)
        {
            LoggingManager.InfoEntry(LogCategory.Store, "dir: {0}, file: {1}", directory, cacheFileName);

            // ensure the object is a DataContract
            if (objectSink == null)
            {
                throw new ArgumentNullException("objectSink");
            }

            Type type = objectSink.GetType();
            object[] attributes = type.GetCustomAttributes(typeof(DataContractAttribute), false);
            if (attributes.Length == 0)
            {
                throw new AnalyticsStoreException(type.FullName + " is not a DataContract object");
            }

            byte[] fileData = null;
            lock (TheStorageLock)
            {
                // This check and the read below happen under one lock, so the file cannot be
                // deleted by another store operation between them. A missing file is only logged,
                // and the sink is left unchanged.
                bool exists = FileExists(directory, cacheFileName);
                if (exists)
                {
                    LoggingManager.Info(LogCategory.Store, "Reading file: {0}", cacheFileName);
                    fileData = ReadCacheFile(directory, cacheFileName);

                    INACSerializer serializer = NACSerializerFactory.BinarySerializer;
                    serializer.ErrorReporter = new SerializationErrorReporter();
                    serializer.Deserialize(fileData, objectSink);
                }
                else
                {
                    LoggingManager.Warn("Storage file: {0} does not exist", cacheFileName);
                }
            }

            LoggingManager.InfoExit(LogCategory.Store, "dir: {0}, file: {1}, read {2} bytes", directory, cacheFileName, fileData != null ? fileData.Length.ToString() :"N/A");
        }

        /// <summary>
        /// Reads the specified file from disk into a specific object type
        /// </summary>
        /// <typeparam name="T">the type to read the cache fil into</typeparam>
        /// <param name="directory">the full path to the directory where the cache file fiels are stored</param>
        /// <param name="cacheFileName">the name of the file to attempt to read</param>
        /// <returns>an populated object with deserialized data read from the file, or null</returns>
        public static T ReadCacheFile<T>(string directory, string cacheFileName)
        {
            LoggingManager.InfoEntry(LogCategory.Store, "dir: {0}, file: {1}", directory, cacheFileName);

            Type type = typeof(T);
            object[] attributes = type.GetCustomAttributes(typeof(DataContractAttribute), false);
            if (attributes.Length == 0)
            {
                throw new AnalyticsStoreException(type.FullName + " is not a DataContract object");
            }

            // No lock is taken around this read and the deserialization. The byte overload takes
            // the lock itself, so only the file read is serialized against other store operations.
            byte[] fileData = ReadCacheFile(directory, cacheFileName);

            INACSerializer serializer = NACSerializerFactory.BinarySerializer;
            serializer.ErrorReporter = new SerializationErrorReporter();
            T itemRead = (T)serializer.Deserialize(fileData, typeof(T));

            LoggingManager.InfoExit(LogCategory.Store, "dir: {0}, file: {1}, read {2} bytes, object was created: {3}", 
                directory, 
                cacheFileName,
                fileData != null ? fileData.Length.ToString() :"N/A",
                itemRead == null ? false : true);

            return itemRead;
        }

        /// <summary>
        /// Ensures the analytics directory exists. NOTE: This should only be called in tests.
        /// </summary>
        [Conditional("ENABLE_UNIT_TESTING")]
        public static void RemoveAllDataForTesting()
        {
            // Despite the summary, this only ensures the directory exists and deletes nothing. It
            // is compiled out unless ENABLE_UNIT_TESTING is defined.
            string directory = "analytics";
            
            lock (TheStorageLock) 
            {
                using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    // reset the root
                    EnsureDirectoryExists(store, directory);
                }
            }
        }

        /// <summary>
        /// Deletes all files in the specified directory, then optionally deletes the directory itself
        /// </summary>
        /// <param name="store">the storage file</param>
        /// <param name="directory">the directory to walk, deleting all files</param>
        /// <param name="deleteDir">true to ensure the directory specified is deleted</param>
        [Conditional("ENABLE_UNIT_TESTING")]
        private static void RecurseDeleteDirectories(IsolatedStorageFile store, string directory, bool deleteDir = true)
        {
            // Only files are deleted here, not subdirectories. If the directory is not empty,
            // DeleteDirectory fails and the exception is ignored.
            string[] directories = store.GetDirectoryNames(directory + "/*");
            string[] files = store.GetFileNames(directory + "/*");

            // delete all the files in the directory first
            foreach (string file in files)
            {
                store.DeleteFile(Path.Combine(directory, file));
            }

            // remove the storage directory itself now
            try
            {
                if (deleteDir)
                {
                    store.DeleteDirectory(directory);
                }
            }
            catch (Exception e)
            {
                string error = e.Message;
            }
        }

        #endregion // Static methods

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="configuration">the configuration for the inatance of the storage store</param>
        public Store(StoreConfiguration configuration)
        {
            LoggingManager.InfoEntry(LogCategory.Store, "");
            if (configuration == null)
            {
                throw new ArgumentNullException("configuration");
            }

            // Required template parameters are checked once here. FileNames relies on this and
            // passes the parameter without checking it again.
            if (configuration.IsTemplateParameterRequired == true && string.IsNullOrEmpty(configuration.TemplateParameter) == true)
            {
                throw new ArgumentException("Client TemplateParameter must be present for cache", "configuration");
            }

            Configuration = configuration;
            LoggingManager.InfoExit(LogCategory.Store, "cacheDir: {0}, searchFormat: {1}, template: {2}, maxFileCount: {3}, template param: {4}",
                Configuration.Directory,
                Configuration.SearchFormat,
                Configuration.FileTemplateFormat,
                Configuration.MaxFileCount,
                Configuration.TemplateParameter);
        }
        #endregion // Constructor

        #region Properties

        /// <summary>
        /// Get the configuration for this instance
        /// </summary>
        private StoreConfiguration Configuration { get; set; }

        /// <summary>
        /// Gets the filenames for the files in the cache
        /// </summary>
        public IList<string> FileNames
        {
            get
            {
                IList<string> fileNames = null;
                lock (TheStorageLock)
                {
                    // If the parameter is not required and is empty, GetCacheFiles falls back to
                    // using the search format without substitution.
                    string parameter = Configuration.TemplateParameter; // this is NOT null at this point, we checked it in the constructor
                    fileNames = GetCacheFiles(Configuration.Directory, Configuration.SearchFormat, parameter);
                }

                return fileNames;
            }
        }
        #endregion // Properties

        #region Public methods

        /// <summary>
        /// Creates a new cache file
        /// </summary>
        /// <param name="dataContract">the data to write to the file</param>
        /// <param name="replace">when set to TRUE any existing cache file will be replaced</param>
        /// <returns>TRUE if the cache file was created, false otherwise</returns>
        public bool CreateCacheFile(object dataContract, bool replace = false)
        {
            LoggingManager.InfoEntry(LogCategory.Store, "");
            if (dataContract == null)
            {
                throw new ArgumentNullException("dataContract");
            }

            // ensure the object is a DataContract
            Type type = dataContract.GetType();
            object[] attributes = type.GetCustomAttributes(typeof(DataContractAttribute), false);
            if (attributes.Length == 0)
            {
                throw new AnalyticsStoreException("dataContract is not a DataContract object");
            }

            bool stored = false;
            // This count is taken outside the lock, so another thread can add a file before the
            // write. The byte overload repeats the check under the lock, and that second check is
            // the one that holds.
            bool allowFileCreation = FileNames.Count < Configuration.MaxFileCount || replace;
            if (allowFileCreation)
            {
                // serialize the data for transmission and caching
                byte[] binaryData = NACSerializerFactory.BinarySerializer.SerializeRaw(dataContract);

                // store the data locally
                stored = CreateCacheFile(binaryData, replace);
            }
            else
            {
                LoggingManager.Warn("Cache is full, cannot create a new file");
                throw new AnalyticsCacheFullException("Cache size of " + Configuration.MaxFileCount + " has been reached");
            }

            LoggingManager.InfoExit(LogCategory.Store, "result: {0}", stored);
            return stored;
        }

        /// <summary>
        /// Writes the specified data to a cache file
        /// </summary>
        /// <param name="fileData">the data to write to the cache file</param>
        /// <param name="replace">when set to TRUE any existing cache file will be replaced</param>
        /// <returns>TRUE when the file has been written</returns>
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "Already disposed in using block, false positive.")]
        public bool CreateCacheFile(byte[] fileData, bool replace = false)
        {
            LoggingManager.InfoEntry(LogCategory.Store, "");
            if (fileData == null || fileData.Length == 0)
                throw new ArgumentNullException("fileData");

            bool stored = false;
            lock (TheStorageLock)
            {
                LoggingManager.Info(LogCategory.Store, "Creating cache file: {0} of max: {1}, with replacement option: {2}", FileNames.Count, Configuration.MaxFileCount, replace);
                // With replace set, creation is allowed even when the cache is full. For a legacy
                // client a new timestamped name is still created, so the file count can grow
                // beyond MaxFileCount. Example: MaxFileCount 10, 10 files present, replace true
                // gives an 11th file.
                bool allowFileCreation = FileNames.Count < Configuration.MaxFileCount || replace;
                LoggingManager.Info(LogCategory.Store, "allowing op: {0}, templateParam: {1}", allowFileCreation, Configuration.TemplateParameter);
                if (allowFileCreation)
                {
                    string fileName = string.Empty;
                    try
                    {
                        using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
                        {
                            EnsureDirectoryExists(store, Configuration.Directory);
                            // For non-legacy stores, PrepareFileName deletes an existing file of
                            // the same name. FileMode.Create then writes a fresh file, so the last
                            // write time restarts and age-based cleanup treats the file as new.
                            fileName = PrepareFileName();
                            // Must come after PrepareFileName returns a name. An empty name can
                            // only reach here if name generation failed and logged the error;
                            // OpenFile then throws, and the catch below logs the failure and
                            // rethrows.
                            using (IsolatedStorageFileStream stream = store.OpenFile(fileName, FileMode.Create, FileAccess.Write))
                            {
                                stream.Write(fileData, 0, fileData.Length);
                                stream.Close();
                            }
                            stored = true;
                        }
                    }
                    catch(Exception e)
                    {
                        LoggingManager.Critical("Exception creating cache file: {0}", fileName);
                        LoggingManager.Exception(e);
                        throw;
                    }
                }
                else
                {
                    LoggingManager.Warn("Cache is full, cannot create a new file");
                    throw new AnalyticsCacheFullException("Cache size of " + Configuration.MaxFileCount + " has been reached");
                }
            }

            LoggingManager.InfoExit(LogCategory.Store, "final result: {0}", stored);
            return stored;
        }

        /// <summary>
        /// Clears the files matching the search format from the specified directory, using the template
        /// parameter of this instance.
        /// </summary>
        /// <param name="directory">the directory to clear of files</param>
        /// <param name="searchFormat">the search option for finding files to remove</param>
        /// <param name="agedInMonths">the age limit in months check for removal</param>
        /// <returns>the number of files deleted.</returns>
        public int ClearFilesFromCache(string directory, string searchFormat, int agedInMonths)
        {
            LoggingManager.InfoEntry(LogCategory.Store, "dir: {0}, searchFormat: {1}", directory, searchFormat);

            string templateParam = Configuration.TemplateParameter;
            int deleteCount = ClearFilesFromCache(directory, searchFormat, agedInMonths, templateParam);

            LoggingManager.InfoExit(LogCategory.Store, "dir: {0}, searchFormat: {1}", directory, searchFormat);
            return deleteCount;
        }
        #endregion // Public methods

        #region Private methods

        /// <summary>
        /// Migrates any files that match the old 'analytics-data-????????.dat' form to the new AnalyticsCache file naming
        /// convention.
        /// </summary>
        public void MigrateLegacyDataFilesToCurrentClient()
        {
            LoggingManager.InfoEntry(LogCategory.Store, "");
            // Only legacy-client stores migrate files. Other store types do nothing here apart
            // from logging.
            if (Configuration.Type == StoreConfiguration.StoreType.Client)
            {
                lock (TheStorageLock)
                {
                    // look for all files that match the old file pattern
                    using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
                    {
                        EnsureDirectoryExists(store, Configuration.Directory);
                        // Matches exactly 18 characters, the length of the yyyyMMddHHmmssffff
                        // timestamp used for new names.
                        string query = Path.Combine(Configuration.Directory, "analytics-data-??????????????????.dat");
                        string[] legacyNames = store.GetFileNames(query);

                        LoggingManager.Info(LogCategory.Store, "Number of legacy files to be renamed: {0}", legacyNames.Length);
                        foreach (string legacy in legacyNames)
                        {
                            // TrimStart and TrimEnd remove any of the given characters, not the
                            // exact prefix and suffix. The timestamp is all digits, none of which
                            // are in those sets, so only the literal prefix and suffix are
                            // stripped. Example: "analytics-data-201201011230450000.dat" becomes
                            // "201201011230450000".
                            string filter = legacy.TrimStart("analytics-data-".ToCharArray()).TrimEnd(".dat".ToCharArray());
                            // The legacy timestamp is kept as the second template argument, so
                            // renamed files keep their original time-based order when
                            // GetCacheFiles sorts the names.
                            string renameTo = string.Format(Configuration.FileTemplateFormat, Configuration.TemplateParameter, filter);
                            string sourceName = Path.Combine(Configuration.Directory, legacy);
                            string destName = Path.Combine(Configuration.Directory, renameTo);

                            // ensure there wasn't already a file that has this appended date
                            if (FileExists(Configuration.Directory, renameTo))
                            {
                                destName = PrepareFileName();
                            }

                            try
                            {
                                LoggingManager.Info(LogCategory.Store, "Renaming file '{0}' to '{1}'", sourceName, destName);
                                if (FileExists(Configuration.Directory, legacy))
                                {
                                    // The source is checked just before moving, because another
                                    // reader may have removed it since the listing. A failed move
                                    // is logged and does not stop migration of the other files.
                                    store.MoveFile(sourceName, destName);
                                }
                                else
                                {
                                    LoggingManager.Warn("File '{0}' doesn't exist anymore", sourceName);
                                }     
                            }
                            catch (Exception e)
                            {
                                LoggingManager.Exception(e);
                            }
                        }
                    }
                }
            }
            LoggingManager.InfoExit(LogCategory.Store, "");
        }

        /// <summary>
        /// Gets the unique isolated storage filename for the client, it will not return existing file names.
        /// </summary>
        /// <returns>the full path name to an acceptable isolated storage file for the client and not already in use</returns>
        private string GetClientIsolatedStorageFilename()
        {
            LoggingManager.InfoEntry(LogCategory.Store, "");
            string fileName = string.Empty;
            try
            {
                using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    // ensure the directory exists
                    EnsureDirectoryExists(store, Configuration.Directory);

                    // Up to 25 attempts are made to find a free name. Each one uses the current
                    // time to a ten-thousandth of a second plus the attempt offset in those units,
                    // so consecutive attempts get different names even when the clock has not
                    // moved on.
                    for (int i = 1; i <= StoreConstants.ANALYTICS_DATA_FILE_NAME_CREATION_RETRIES; i++)
                    {
                        string parameter = DateTime.Now.AddTicks((i - 1) * 1000).ToString("yyyyMMddHHmmssffff");
                        string filter = string.Format(Configuration.FileTemplateFormat, Configuration.TemplateParameter, parameter);
                        string storeFileName = Path.Combine(Configuration.Directory, filter);
                        if (store.FileExists(storeFileName) == false)
                        {
                            fileName = storeFileName;
                            break;
                        }
                    }

                    if (string.IsNullOrEmpty(fileName))
                    {
                        // This throw is caught just below and only logged, so the method returns
                        // an empty name instead of throwing.
                        throw new AnalyticsStoreException("A suitable file could not be found to write to the cache");
                    }
                }
            }
            catch (Exception e)
            {
                LoggingManager.Exception(e);
            }

            LoggingManager.InfoExit(LogCategory.Store, "store filename: {0}", fileName);
            return fileName;
        }

        /// <summary>
        /// Gets the unqiue storage filename for the store based on the instance configuration.
        /// </summary>
        /// <param name="exists">set to TRUE if the calculated file name exists</param>
        /// <returns>the full path filename to an isolated storage store</returns>
        private string GetNonClientIsolatedStorageFile(ref bool exists)
        {
            LoggingManager.InfoEntry(LogCategory.Store, "");
            exists = false;
            string fileName = string.Empty;
            try
            {
                using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    // ensure the directory exists
                    EnsureDirectoryExists(store, Configuration.Directory);

                    // use the filter to find the right file
                    fileName = string.Format(Configuration.FileTemplateFormat, Configuration.TemplateParameter);
                    fileName = Path.Combine(Configuration.Directory, fileName);
                    exists = store.FileExists(fileName);
                }
            }
            catch (Exception e)
            {
                LoggingManager.Exception(e);
            }

            LoggingManager.InfoExit(LogCategory.Store, "fileName: {0}, exists: {1}", fileName, exists);
            return fileName;
        }
        /// <summary>
        /// Ensures that the directory passed in does exist, creating it if it doesn't
        /// </summary>
        /// <param name="storageFile">the isolated storage file to check or create the directory on</param>
        /// <param name="directory">the directory to ensure exists</param>
        private static void EnsureDirectoryExists(IsolatedStorageFile storageFile, string directory)
        {
            LoggingManager.InfoEntry(LogCategory.Store, "directory: {0}", directory);
            // Callers must hold TheStorageLock or accept a race between this check and
            // CreateDirectory.
            if (storageFile.DirectoryExists(directory) == false)
            {
                LoggingManager.Info(LogCategory.Store, "Attempting to create directory...");
                storageFile.CreateDirectory(directory);
            }
            LoggingManager.InfoExit(LogCategory.Store, "");
        }

        /// <summary>
        /// Checks if the specified file exists  
        /// </summary>
        /// <param name="store">the isolated storage</param>
        /// <param name="directory">the full path to the directory where the cache file fiels are stored</param>
        /// <param name="cacheFileName">the name of the file to attempt to read</param>
        /// <returns>TRUE if the specified path refers to an existing file; otherwise FALSE</returns>
        private static bool FileExists(IsolatedStorageFile store, string directory, string cacheFileName)
        {
            LoggingManager.InfoEntry(LogCategory.Store, "dir: {0}, file: {1}", directory, cacheFileName);
            bool exists = false;

            lock (TheStorageLock)
            {
                // ensure the directory exists
                EnsureDirectoryExists(store, directory);
                string fullCacheFilename = Path.Combine(directory, cacheFileName);
                exists = store.FileExists(fullCacheFilename);

                LoggingManager.Info(LogCategory.Store, "full filename: {0}, exists: {1}", fullCacheFilename, exists);
            }

            LoggingManager.InfoExit(LogCategory.Store, "dir: {0}, file: {1}, exists: {2}", directory, cacheFileName, exists);
            return exists;
        }
        /// <summary>
        /// Prepares the filename for this storage item, ensuring no overwrites of any existing file, and that the directory exists.
        /// </summary>
        /// <returns>the full path name to the filename to be used for storage purposes</returns>
        private string PrepareFileName()
        {
            LoggingManager.InfoEntry(LogCategory.Store, "templateParam: {0}, type: {1}", Configuration.TemplateParameter, Configuration.Type);
            string fileName = string.Empty;
            // Legacy clients get a new timestamped file for every write. Other stores reuse a
            // single fixed name per template parameter.
            if (Configuration.Type == StoreConfiguration.StoreType.Client)
            {
                fileName = GetClientIsolatedStorageFilename();
            }
            else
            {
                lock (TheStorageLock)
                {
                    using (IsolatedStorageFile storage = IsolatedStorageFile.GetUserStoreForApplication())
                    {
                        // this file may not exist as the other one may have a different app id and database id, so we need to secure and store
                        // another file for this database instance.
                        bool exists = false;
                        fileName = GetNonClientIsolatedStorageFile(ref exists);

                        if (exists)
                        {
                            // we refresh the timestamp for files that we are writing to again so this copes with auto cleanup
                            DeleteFile(storage, fileName, DateTime.Now);
                        }
                    }
                }
            }

            LoggingManager.InfoExit(LogCategory.Store, "templateParam: {0}, fileName: {1}", Configuration.TemplateParameter, fileName);
            return fileName;
        }

        /// <summary>
        /// Deletes all files identified by the names passed in from the directory
        /// </summary>
        /// <param name="directory">the isolated storage directory to delete the files found in</param>
        /// <param name="cacheFiles">the files to delete</param>
        /// <param name="ageLimitInMonths">the age limit in months to qualify for deletion</param>
        /// <returns>the number of files successfully deleted</returns>
        private static int DeleteFiles(string directory, IEnumerable<string> cacheFiles, int? ageLimitInMonths = null)
        {
            LoggingManager.InfoEntry(LogCategory.Store, "directory: {0}, ageLimitInMonths: {1}", directory, ageLimitInMonths);

            int deleteCount = 0;
            if (string.IsNullOrEmpty(directory))
            {
                throw new ArgumentNullException("directory");
            }

            if (cacheFiles != null)
            {
                DateTime timestampLimit = DateTime.Now;
                // A null limit keeps the timestamp at now, and DeleteFile then deletes without
                // checking the age.
                if (ageLimitInMonths != null && ageLimitInMonths.HasValue)
                {
                    // Example: with a limit of 3 on 15 May, files last written before 15 February
                    // are removed. AddMonths clamps the day, so 31 May minus 3 months gives 28 or
                    // 29 February.
                    timestampLimit = timestampLimit.AddMonths(-ageLimitInMonths.Value);
                }

                lock (TheStorageLock)
                {
                    using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
                    {
                        EnsureDirectoryExists(store, directory);
                        foreach (string fileName in cacheFiles)
                        {
                            string fileNameFullPath = Path.Combine(directory, fileName);
                            if (DeleteFile(store, fileNameFullPath, timestampLimit, ageLimitInMonths))
                            {
                                deleteCount++;
                            }
                        }
                    }
                }
            }

            LoggingManager.InfoExit(LogCategory.Store, "");
            return deleteCount;
        }

        /// <summary>
        /// Deletes the specified file considering the last erite timestamp browth back to a certain number of months from the current time
        /// </summary>
        /// <param name="store">the isolated storage to delete the file from</param>
        /// <param name="fileLocation">the full file location to delete</param>
        /// <param name="timestampLimit">the timestamp limit for any file to exceed to qualify for deletion</param>
        /// <param name="ageLimitInMonths">the number of months the file should be stored based on its last written date will be deleted</param>
        /// <returns>TRUE if the file was deleted</returns>
        private static bool DeleteFile(IsolatedStorageFile store, string fileLocation, DateTime timestampLimit, int? ageLimitInMonths = null)
        {
            LoggingManager.InfoEntry(LogCategory.Store, "ageLimitInMonths: {0}", ageLimitInMonths);
            bool deleted = false;

            bool exists = store.FileExists(fileLocation);
            if (exists)
            {
                LoggingManager.Info(LogCategory.Store, "Found file: {0}", fileLocation);
                try
                {
                    bool doDelete = true;
                    if (ageLimitInMonths != null && ageLimitInMonths.HasValue)
                    {
                        DateTime lastStored = store.GetLastWriteTime(fileLocation).DateTime;
                        // The comparison is strict, so a file written exactly at the limit is
                        // kept. This uses the local clock time of the offset and ignores its
                        // offset.
                        doDelete = lastStored < timestampLimit;
                        LoggingManager.Info(LogCategory.Store, "Has expired: {0}", doDelete);
                    }

                    if (doDelete)
                    {
                        LoggingManager.Info(LogCategory.Store, "Deleting file: {0}", fileLocation);
                        store.DeleteFile(fileLocation);
                        deleted = true;
                    }
                }
                catch(Exception e)
                {
                    // Failures are logged per file and the file counts as not deleted. The
                    // caller's count then covers only the files actually removed.
                    LoggingManager.Exception(e);
                }
            }
            else
            {
                LoggingManager.Warn("File does not exist: {0}", fileLocation);
            }

            LoggingManager.InfoExit(LogCategory.Store, "");
            return deleted;
        }
        #endregion // Private methods
    }
}

/*
 * Persists serialized data-contract objects as files in a platform storage directory and reads,
 * migrates and deletes them. An instance is built from a StoreConfiguration and uses it for the
 * storage type, directory, name templates and file limit. Static helpers take those values as
 * arguments instead. Every platform call is asynchronous and is run to completion with
 * AsyncHelpers.RunSync. One static lock serializes storage work across all instances, and nested
 * calls on the same thread re-enter it freely. A new file is written under a temporary name and
 * then renamed to its final name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using Nokia.Analytics.Internal.Common;
using Nokia.Analytics.Internal.Constants;
using Nokia.Analytics.Internal.Platform;
using Nokia.Analytics.Internal.Platform.Storage;
using Nokia.Analytics.Internal.Serialization;
using Nokia.Analytics.Internal.Utilities;

namespace Nokia.Analytics.Internal.Storage.Private
{
    /// <summary>
    /// Global store. Defines how files are being serialized, deserialized, written and read from the store.
    /// </summary>
    internal class Store
    {
        #region Constants

        /// <summary>
        /// Wildcard pattern used by ClearCache to list every analytics file in a directory,
        /// whatever its template parameter.
        /// </summary>
        private const string AnalyticsEventDataFilePrefixSearch     = "analytics-*";

        #endregion
        #region Constructor

        /// <summary>
        /// Rejects a null configuration. When the configuration requires a template parameter, that
        /// parameter must be non-empty, because the template parameter is substituted into search
        /// patterns and file names later.
        /// </summary>
        public Store( StoreConfiguration configuration )
        {
            if ( configuration == null )
            {
                throw new ArgumentNullException ( "configuration" );
            }

            if ( ( configuration.IsTemplateParameterRequired ) 
                 && ( String.IsNullOrEmpty ( configuration.TemplateParameter ) ) )
            {
            throw new ArgumentException ( "Client TemplateParameter must be present for cache", "configuration" );
            }

            Configuration               = configuration;
        }

        #endregion

        #region Public

        /// <summary>
        /// Lists the files matching the configured search format with the template parameter
        /// substituted. The list is sorted by GetCacheFiles. Reading it creates the directory if it
        /// is missing.
        /// </summary>
        public IList<string> FileNames
        {
            get
            {
                lock ( TheStorageLock )
                {
                    string              templateParameter   = Configuration.TemplateParameter;

                    IList<string>       files               = GetCacheFiles ( Configuration.StorageType, 
                                                                              Configuration.Directory, 
                                                                              Configuration.SearchFormat, 
                                                                              templateParameter );
                    return files;
                }
            }
        }

        /// <summary>
        /// Serializes a [DataContract] object and stores it as a new cache file. Returns false when
        /// the file limit is reached or when the write fails; writing errors are swallowed in the
        /// byte-array overload.
        /// </summary>
        public bool CreateCacheFile ( object dataContract, bool replace = false )
        {
            if ( dataContract == null )
            {
                throw new ArgumentNullException ( "dataContract" );
            }

            // The attribute check is made on the runtime type and excludes inherited attributes,
            // so the object's own class must carry DataContractAttribute.
            Type                    dataContractType    = dataContract.GetType ();
            object[]                attribs             = PlatformReflection.GetCustomAttributes ( dataContractType, 
                                                                                                   typeof(DataContractAttribute), 
                                                                                                   false );
            if ( attribs.Length == 0 )
            {
                throw new AnalyticsStoreException ( "dataContract is not a DataContract object" );
            }

            // The listing is reduced to bare file names so that the Contains checks in the name
            // generators compare the same form of names.
            List<string>            files               = new List<string> ();

            foreach ( string filePath in FileNames ) 
            {
                files.Add ( Path.GetFileName ( filePath ) );
            }

            // With replace set, the file limit is ignored. For example, with MaxFileCount 5 and
            // five files already present, a call without replace returns false before any
            // serialization happens.
            if ( ( replace ) || ( files.Count < Configuration.MaxFileCount ) )
            {
                //
                // Only if the dataContract hasn't reached it's limit of files, do a 
                // create file. It will add to the files in cache.
                //

                byte[]              fileData            = null;
                
                fileData = NACSerializerFactory.BinarySerializer.SerializeRaw ( dataContract );

                // The filtered name list is passed along so that the limit is checked again under
                // the lock and candidate names are tested against it without touching storage.
                return CreateCacheFile ( fileData, replace, files );
            }

            return false;
        }

        /// <summary>
        /// Writes raw bytes to a temporary file and renames it to the final cache name, returning
        /// whether the rename succeeded. A null currentDestinationFiles skips the count check, and
        /// the name generators then probe storage directly.
        /// </summary>
        private bool CreateCacheFile ( byte[] fileData, bool replace = false, IList<string> currentDestinationFiles = null )
        {
            // Empty data is rejected with the same exception as null data.
            if ( ( fileData == null ) || ( fileData.Length == 0 ) )
            {
                throw new ArgumentNullException ( "fileData" );
            }

            bool                    success             = false;

            lock ( TheStorageLock )
            {
                // Checked again inside the lock because the listing was taken before the lock was
                // held, so another thread may have added files in between.
                if ( ( replace ) || ( currentDestinationFiles == null ) || ( currentDestinationFiles.Count < Configuration.MaxFileCount ) )
                {
                    //
                    // Only if the target folder hasn't reached it's limit of files, do a 
                    // create file.
                    //

                    try
                    {
                        string              cacheFilename       = String.Empty;
                        string              tempFilename        = String.Empty;

                        // Both generators can return an empty string after swallowing their own
                        // failures. That is not checked here, so the platform calls below decide
                        // what happens with an empty name.
                        cacheFilename       = PrepareFileName ( currentDestinationFiles );
                        tempFilename        = PrepareTemporaryFileName ( currentDestinationFiles );

                        // The temporary file is created with its final flag set to true, and a
                        // false result is turned into an exception so control reaches the catch
                        // below and success stays false.
                        if ( !AsyncHelpers.RunSync ( () => PlatformStorage.CreateFile ( Configuration.StorageType, Configuration.Directory, tempFilename, fileData, true ) ) )
                        {
                            throw new AnalyticsStoreException ( "Failed to create cache file: " + tempFilename ); 
                        }

                        // The final name appears only through this rename, after the data has been
                        // fully written under the temporary name.
                        success = AsyncHelpers.RunSync ( () => PlatformStorage.RenameFile ( Configuration.StorageType, Configuration.Directory, tempFilename, cacheFilename ) );
                    }
                    catch ( Exception )
                    {
                        //
                        // We must eat the exception. The normal use for this piece of library code is to 
                        // be using it to store life cycle events, since backend is unreachable. So it's 
                        // got to be robust and mission critical.
                        //
                    }
                }
            }

            return success;
        }

        // Migrates from a legacy telemetry data format to the "client-aware" file names.
        public void MigrateLegacyDataFilesToCurrentClient()
        {
            if ( Configuration.Type != StoreConfiguration.StoreType.Client )
            {
                return;
            }
            lock ( TheStorageLock )
            {
                AsyncHelpers.RunSync( () => PlatformStorage.EnsureDirectoryExists( Configuration.StorageType, Configuration.Directory ) );
                // Each '?' matches one character, so only names with exactly 18 characters between
                // the prefix and the extension are found.
                string              searchSpec          = "analytics-data-??????????????????.dat";
                var                 oldFileName         = AsyncHelpers.RunSync( () => PlatformStorage.GetFiles( Configuration.StorageType, Configuration.Directory, searchSpec ) );
                foreach ( var oldFile in oldFileName )
                {
                    string          newFilename         = "";
                    // TrimStart and TrimEnd remove any leading or trailing characters that appear
                    // in these strings, not the exact prefix or suffix. The remaining middle part
                    // becomes the second template argument.
                    string          arbDigits           = oldFile.TrimStart ( "analytics-data-".ToCharArray ( ) ).TrimEnd ( ".dat".ToCharArray ( ) );
                    newFilename = String.Format( Configuration.FileTemplateFormat, Configuration.TemplateParameter, arbDigits );
                    // If the new filename exists already then just generate another version. 
                    // There are two scenarios. 
                    // a) We have left over files and we will degrade gracefully.
                    // b) Some other client's new file is in progress and we will put ours in a 
                    //    different place.
                    if ( FileExists(Configuration.StorageType, Configuration.Directory, newFilename ) )
                    {
                        // Passing null makes the client name generator check candidate names
                        // against storage instead of a listing.
                        newFilename = PrepareFileName(null);
                    }
                    
                    try
                    {
                        // The existence check is repeated right before the rename. A rename that
                        // throws only skips that file, and the rest of the loop goes on.
                        if (FileExists(Configuration.StorageType, Configuration.Directory, oldFile))
                        {
                            AsyncHelpers.RunSync(() => PlatformStorage.RenameFile(Configuration.StorageType, Configuration.Directory, oldFile, newFilename));
                        }
                    }
                    catch ( Exception )
                    { 
                    }
                }
            }
        }
        /// <summary>
        /// Renames every file matching searchFormat so that oldFilePatternKey inside its name is
        /// replaced by the SHA-1 hash of that key, with non-alphanumeric characters removed. If a
        /// file with the hashed name already exists, the old file is deleted instead.
        /// </summary>
        public static void MigrateLegacyDataFilesToCurrentClientHashedFileNameFormat(  PlatformDirectoryFactory.StorageType type, 
                                                                                                    string directory, string oldFilePatternKey, 
                                                                                                    string searchFormat )
        {
            lock ( TheStorageLock )
            {
                AsyncHelpers.RunSync( () => PlatformStorage.EnsureDirectoryExists (type, directory ) );
                var oldFileName = AsyncHelpers.RunSync ( () => PlatformStorage.GetFiles ( type, directory, searchFormat ) );
                foreach ( var oldFile in oldFileName )
                {
                    // Replace swaps every occurrence of the key in the name. For example, key
                    // "abc" in "analytics-abc-1.dat" becomes the filtered hash of "abc" in the
                    // same position. The regex keeps only letters and digits from the hash text,
                    // so the result is safe to use as part of a file name.
                    string          newFilename         = oldFile.Replace ( oldFilePatternKey, System.Text.RegularExpressions.Regex.Replace(Nokia.Analytics.Internal.Utilities.CryptographicUtility.GetSha1Hash(oldFilePatternKey),"[^0-9a-zA-Z]+",""));

                    // If the new filename exists here then this is a left over file that is not being cleaned up, 
                    // a) This is left over files that didn't get used due to some sink failure
                    // b) It is an ongoing legacy migration happening as a second client is migrating for the first time 
                    try
                    {
                        if ( FileExists ( type, directory, newFilename ) )
                        {
                            // The existing hashed file is kept and the unrenamed duplicate is
                            // removed. The continue skips the rename, which would otherwise
                            // collide with that file.
                            DeleteFile ( type, directory, oldFile );
                            continue;
                        }
                        
                        if ( FileExists ( type, directory, oldFile ) )
                        {
                            AsyncHelpers.RunSync ( () => PlatformStorage.RenameFile ( type, directory, oldFile, newFilename ) );
                        }
                    }
                    catch ( Exception )
                    { 
                    }
                }
            }
        }

        /// <summary>
        /// Deletes files matching searchFormat in the given directory, using this store's storage
        /// type and template parameter. agedInMonths is handed on to the platform delete. Returns
        /// the number of files the platform reported as deleted.
        /// </summary>
        public int ClearFilesFromCache ( string directory, string searchFormat, int agedInMonths )
        {
            string              templateParameter   = Configuration.TemplateParameter;
            int                 count               = ClearFilesFromCache ( Configuration.StorageType, 
                                                                            directory, 
                                                                            searchFormat,
                                                                            agedInMonths, 
                                                                            templateParameter );
            return count;
        }

        #endregion
        #region Public Static

        /// <summary>
        /// Reports whether the directory exists without creating it, which differs from most other
        /// helpers here, since they ensure the directory exists first.
        /// </summary>
        public static bool DirectoryExists ( PlatformDirectoryFactory.StorageType storageType, string directory )
        {
            if ( String.IsNullOrEmpty ( directory ))
            {
                throw new ArgumentNullException ( "directory" );
            }

            lock ( TheStorageLock )
            {
                bool                exists              = AsyncHelpers.RunSync ( () => PlatformStorage.DirectoryExists (
                                                                                     storageType, 
                                                                                     directory ) );
                return exists;
            }
        }

        /// <summary>
        /// Creates the directory if needed and then checks for the file, so calling this has a side
        /// effect even when the answer is false.
        /// </summary>
        public static bool FileExists ( PlatformDirectoryFactory.StorageType storageType, string directory, string cacheFileName )
        {
            if ( String.IsNullOrEmpty ( cacheFileName ) )
            {
                throw new ArgumentNullException( "cacheFileName" );
            }
            if ( String.IsNullOrEmpty ( directory ) )
            {
                throw new ArgumentNullException( "directory" );
            }

            bool                cacheFileAvailable  = false;

            lock ( TheStorageLock )
            {
                AsyncHelpers.RunSync ( () => PlatformStorage.EnsureDirectoryExists ( storageType, directory ) );
                cacheFileAvailable = AsyncHelpers.RunSync ( () => PlatformStorage.FileExists ( storageType, directory, cacheFileName ) );
            }

            return cacheFileAvailable;
        }

        /// <summary>
        /// Returns the raw bytes of a cache file. Any platform failure is rethrown as
        /// AnalyticsStoreException, with the original exception kept as its inner exception.
        /// </summary>
        public static byte[] ReadCacheFile ( PlatformDirectoryFactory.StorageType storageType, string directory, string cacheFileName)
        {
            if ( String.IsNullOrEmpty ( cacheFileName ) )
            {
                throw new ArgumentNullException ( "cacheFileName" );
            }
            if ( String.IsNullOrEmpty ( directory ) )
            {
                throw new ArgumentNullException ( "directory" );
            }

            byte[]              buffer              = null;

            lock ( TheStorageLock )
            {
                try
                {
                    buffer = AsyncHelpers.RunSync ( () => PlatformStorage.ReadFile ( 
                                                         storageType, directory, cacheFileName ) );
                }
                catch ( Exception e )
                {
                    throw new AnalyticsStoreException ( String.Format ( "The cache file {0} cannot be read", cacheFileName), e );
                }
            }

            return buffer;
        }

        /// <summary>
        /// Convenience overload for callers that do not need to know whether deserialization
        /// failed.
        /// </summary>
        public static bool ReadCacheFile ( PlatformDirectoryFactory.StorageType storageType, string directory, string cacheFileName, 
                                           object objectSink )
        {
            bool                errorOnDeserialization          = false;

            return ReadCacheFile ( storageType, directory, cacheFileName, objectSink, out errorOnDeserialization );
        }

        /// <summary>
        /// Deserializes a cache file into an existing [DataContract] instance. Returns true only
        /// when deserialization succeeds. A corrupt file is deleted, false is returned and
        /// errorOnDeserialization is set. Read failures still propagate as AnalyticsStoreException.
        /// </summary>
        public static bool ReadCacheFile ( PlatformDirectoryFactory.StorageType storageType, string directory, string cacheFileName, 
                                           object objectSink, out bool errorOnDeserialization)
        {
            // The out flag is assigned before the argument checks so it is definitely set even on
            // paths that throw.
            errorOnDeserialization  = false;

            if ( objectSink == null )
            {
                throw new ArgumentNullException ( "objectSink" );
            }

            bool                readFromCache       = false;
            Type                dataContract        = objectSink.GetType ();
            object[]            attribs             = PlatformReflection.GetCustomAttributes ( dataContract, 
                                                                                               typeof (DataContractAttribute), 
                                                                                               false );
            if ( attribs.Length == 0 )
            {
                throw new AnalyticsStoreException ( dataContract.FullName + " is not a DataContract object" );
            }

            byte[]              buffer              = null;

            lock ( TheStorageLock )
            {
                // The inner overload takes the same lock again, which works because the lock is
                // re-entrant for the thread that already holds it.
                buffer = ReadCacheFile ( storageType, directory, cacheFileName );

                if ( buffer != null )
                {
                    var             serializer      = NACSerializerFactory.BinarySerializer;
                    // A fresh error reporter is set on each read. The serializer comes from a
                    // factory property, so the assignment affects whatever instance that property
                    // returns.
                    serializer.ErrorReporter        = new SerializationErrorReporter ( );

                    try
                    {
                        serializer.Deserialize ( buffer, objectSink );
                        readFromCache = true;
                    }
                    catch ( Exception )
                    {
                        errorOnDeserialization = true;
                        // Deleting the unreadable file keeps later reads from failing on it again.
                        DeleteFile ( storageType, directory, cacheFileName ); 
                    }
                }
            }

            return readFromCache;
        }

        /// <summary>
        /// Deserializes a cache file into a new instance of T. A null buffer raises
        /// FileNotFoundException. A file that fails to deserialize is deleted and default(T) is
        /// returned, so a null result (for a reference type) means the data was corrupt. The
        /// attribute check runs on typeof(T), so T itself must be a data contract.
        /// </summary>
        public static T ReadCacheFile<T>(PlatformDirectoryFactory.StorageType storageType, string directory, string cacheFileName)
        {
            Type                dataContract        = typeof (T);
            object[]            attribs             = PlatformReflection.GetCustomAttributes ( dataContract, 
                                                                                               typeof (DataContractAttribute), 
                                                                                               false );
            if ( attribs.Length == 0 )
            {
                throw new AnalyticsStoreException ( dataContract.FullName + " is not a DataContract object" );
            }

            T                   objectSink          = default(T);
            // This call is not wrapped in the outer lock, unlike the instance-sink overload. Only
            // the read itself is serialized.
            byte[]              buffer              = ReadCacheFile (storageType, directory, cacheFileName);

            if ( buffer != null )
            {
                var             serializer          = NACSerializerFactory.BinarySerializer;
                serializer.ErrorReporter            = new SerializationErrorReporter();

                try
                {
                    objectSink = (T) serializer.Deserialize ( buffer, typeof ( T ) );
                }
                catch ( Exception )
                {
                    DeleteFile(storageType, directory, cacheFileName); 
                }
            }
            else
            {
                throw new FileNotFoundException(cacheFileName);
            }
            return objectSink;
        }

        /// <summary>
        /// Deletes every file matching the analytics wildcard in the directory, with no age limit,
        /// and returns how many deletions the platform reported.
        /// </summary>
        public static int ClearCache( PlatformDirectoryFactory.StorageType storageType, string directory)
        {
            int                 removed             = 0;

            lock ( TheStorageLock )
            {
                IList<string>   filesInCache        = GetCacheFiles ( storageType, directory, AnalyticsEventDataFilePrefixSearch );
                removed                             = ClearFilesFromCache ( storageType, directory, filesInCache );
            }
           
            return removed;
        }

        /// <summary>
        /// A null sequence deletes nothing and returns 0. A null or empty directory throws from
        /// DeleteFiles only when the sequence is non-null.
        /// </summary>
        public static int ClearFilesFromCache ( PlatformDirectoryFactory.StorageType storageType, string directory, 
            IEnumerable<string> cacheFiles )
        {
            int                 cleared             = 0;

            if ( cacheFiles != null )
            {
                cleared = DeleteFiles ( storageType, directory, cacheFiles );
            }
            return cleared;
        }

        /// <summary>
        /// Creates the directory if needed, lists files matching the search pattern and sorts them.
        /// Sorting is ordinal only if the platform returns names in that form; it uses the default
        /// string comparison.
        /// </summary>
        public static IList<string> GetCacheFiles ( PlatformDirectoryFactory.StorageType storageType, string directory, 
                                                    string format, string templateParam = null )
        {
            if ( String.IsNullOrEmpty ( directory ) )
            {
                throw new ArgumentNullException ( "directory" );
            }
            if ( String.IsNullOrEmpty ( format ) )
            {
                throw new ArgumentNullException ( "format" );
            }

            AsyncHelpers.RunSync ( () => PlatformStorage.EnsureDirectoryExists ( storageType, directory ) );

            string              searchSpec          = format;

            // The template parameter is substituted into the {0} placeholder of format. With no
            // parameter, format is used as given, so braces in it are not interpreted.
            if ( !String.IsNullOrEmpty ( templateParam ) )
            {
                searchSpec = string.Format ( format, templateParam );
            }

            List<string>        files               = AsyncHelpers.RunSync ( () => PlatformStorage.GetFiles ( storageType, directory, searchSpec ) );
            files.Sort();

            return files;                
        }

        /// <summary>
        /// Lists matching files and deletes them under one lock hold, so no file can be added
        /// between the listing and the deletion.
        /// </summary>
        public static int ClearFilesFromCache ( PlatformDirectoryFactory.StorageType storageType, string directory, string searchFormat, int agedInMonths, string templateParam )
        {
            int                 deleted             = 0;

            lock ( TheStorageLock )
            {
                IList<string>   files               = GetCacheFiles ( storageType, directory, searchFormat, templateParam );
                deleted                             = DeleteFiles ( storageType, directory, files, agedInMonths );
            }

            return deleted;
        }

		// Method is only visible for testing purposes, and must not be used otherwise!
        [System.Diagnostics.Conditional("FEATURE_UNIT_TEST_HOOKS")]
        public static void RemoveAllDataForTesting ( PlatformDirectoryFactory.StorageType storageType )
        {
            // Fixed directory name, independent of any configuration. Because of the Conditional
            // attribute, calls to this method are compiled away unless FEATURE_UNIT_TEST_HOOKS is
            // defined in the calling build.
            const string        analyticsDataDirectory      = "analytics";

            lock ( TheStorageLock )
            {
                // Deletes the directory recursively and then recreates it empty, so later
                // operations find it present.
                AsyncHelpers.RunSync ( () => PlatformStorage.DeleteDirectory ( storageType, analyticsDataDirectory, true ) );
                AsyncHelpers.RunSync ( () => PlatformStorage.EnsureDirectoryExists ( storageType, analyticsDataDirectory ) );
            }
        }

        #endregion
        #region Private

        /// <summary>
        /// Assigned only by the constructor, after validation, so every instance method can read it
        /// without a null check.
        /// </summary>
        private StoreConfiguration Configuration { get; set; }

        /// <summary>
        /// Non-client stores use one fixed name built from the template and parameter, with no
        /// timestamp or uniqueness check. A formatting failure is swallowed and yields an empty
        /// string.
        /// </summary>
        private string GetNonClientIsolatedStorageFile ()
        {
            string              filename            = string.Empty;

            try
            {
                filename = string.Format ( Configuration.FileTemplateFormat, Configuration.TemplateParameter);
            }
            catch ( Exception )
            {
            }

            return filename;
        }

        /// <summary>
        /// Generates a timestamped client file name that is not already taken. The name is checked
        /// against the given listing when there is one and against storage otherwise. When every
        /// retry collides, the throw below is caught locally and the caller receives an empty
        /// string.
        /// </summary>
        private string GetClientIsolatedStorageFilename ( IList<string> files )
        {
            string              filename            = string.Empty;

            try
            {
                // Each attempt reads the clock again and adds the attempt offset in ticks, so
                // consecutive attempts produce different names even when the clock has not
                // advanced between them.
                for ( int fileIndex = 1; fileIndex <= StoreConstants.ANALYTICS_DATA_FILE_NAME_CREATION_RETRIES; fileIndex++ )
                {
                    // The format gives 21 digits: 4 for the year, 2 each for month, day, hour,
                    // minute and second, and 7 for fractions of a second. For example, attempt 3
                    // adds 2 ticks (200 ns), which changes only the last digits.
                    string formatted  = String.Format ( Configuration.FileTemplateFormat, Configuration.TemplateParameter,DateTime.Now.AddTicks(fileIndex - 1).ToString("yyyyMMddHHmmssfffffff"));

                    bool    exists = false;

                    if (files != null)
                    {
                        if (files.Contains(formatted))
                            exists = true;
                    }
                    else if (FileExists(Configuration.StorageType, Configuration.Directory, formatted))
                    {
                        exists = true;
                    }

                    
                    if (!exists)
                    {
                        filename = formatted;
                        break;
                    }
                }
                if ( String.IsNullOrEmpty ( filename ) )
                {
                    throw new AnalyticsStoreException ( "A suitable file could not be found to write to the cache" );   
                }
            }
            catch ( Exception )
            {
            }

            return filename;
        }

        /// <summary>
        /// Generates a temporary name from the current tick count and a random number, checked for
        /// collisions the same way as the client name. Failures, including running out of retries,
        /// give an empty string.
        /// </summary>
        private string PrepareTemporaryFileName ( IList<string> files )
        {
            string              filename            = string.Empty;

            try
            {
                AsyncHelpers.RunSync ( () => PlatformStorage.EnsureDirectoryExists ( Configuration.StorageType, Configuration.Directory ) );

                DateTime        start               = DateTime.Now;
                // The random generator is seeded from the start time's ticks cast to int, so the
                // random part changes between calls even when the tick part repeats.
                Random          generator           = new Random ( (int) start.Ticks  );

                for ( int attemptIndex = 1; attemptIndex <= StoreConstants.ANALYTICS_DATA_FILE_NAME_CREATION_RETRIES; attemptIndex++ )
                {
                    string generated = String.Format ( "analytics-temporary-{0}-{1}.tmp", 
                                           System.DateTime.Now.Ticks.ToString(), generator.Next ( ).ToString ( ) );

                    bool    canUse = false;

                    if ( files != null )
                    {
                        if ( !files.Contains ( generated ) )
                        {
                            canUse      = true;
                        }
                    }
                    else if ( !FileExists ( Configuration.StorageType, Configuration.Directory, generated ) )
                    {
                        canUse      = true;
                    }

                    //
                    // The filename should not already exist.
                    //

                    if ( canUse )
                    {
                        filename        = generated;
                        break;
                    }
                }

                if ( String.IsNullOrEmpty ( filename ) )
                {
                    throw new AnalyticsStoreException ( "A suitable file could not be found to write to the cache" );   
                }
            }
            catch ( Exception )
            {
            }

            return filename;            
        }

        /// <summary>
        /// Ensures the directory exists and then picks the naming scheme by store type. Client
        /// stores get unique timestamped names; other types get the single template name.
        /// </summary>
        private string PrepareFileName ( IList<string> files )
        {
            string              filename            = string.Empty;

            AsyncHelpers.RunSync ( () => PlatformStorage.EnsureDirectoryExists ( Configuration.StorageType, Configuration.Directory ) );

            if ( Configuration.Type == StoreConfiguration.StoreType.Client )
            {
                filename = GetClientIsolatedStorageFilename ( files );
            }
            else
            {
                filename = GetNonClientIsolatedStorageFile ( );
            }

            return filename;
        }

        /// <summary>
        /// Deletes each listed file through the platform and counts those it reports as deleted.
        /// The age limit is passed to each delete call; null means no age limit. A null file list
        /// returns 0.
        /// </summary>
        private static int DeleteFiles ( PlatformDirectoryFactory.StorageType storageType, string directory, 
            IEnumerable<string> cacheFiles, int? ageLimitInMonths = null )
        {
            if ( String.IsNullOrEmpty ( directory ) )
            {
                throw new ArgumentNullException ( "directory" );
            }

            int                 deleted             = 0;

            if ( cacheFiles != null )
            {
                // A reference date is computed by stepping back ageLimitInMonths months. For
                // example, a limit of 3 gives the date three months before now.
                DateTime        referenceDate       = DateTime.Now;

                if ( ( ageLimitInMonths.HasValue ) && ( ageLimitInMonths.HasValue ) )
                {
                    referenceDate = referenceDate.AddMonths ( -(ageLimitInMonths.Value ) );
                }

                lock ( TheStorageLock )
                {
                    foreach ( string file in cacheFiles )
                    {
                        // Each file is deleted on its own, so one false result does not stop the
                        // rest, and only true results are counted.
                        bool	    fileDeleted	        = AsyncHelpers.RunSync ( () => PlatformStorage.DeleteFile ( storageType, directory, file, ageLimitInMonths ) );
                        
                        if (fileDeleted)
                        {
                            deleted++;
                        }
                    }
                }
            }

            return deleted;
        }

        /// <summary>
        /// Deletes one file with no age limit after ensuring the directory exists. The platform
        /// result is ignored, and exceptions from it propagate to the caller.
        /// </summary>
        private static void DeleteFile ( PlatformDirectoryFactory.StorageType storageType, string directory, string file )
        {
            if ( String.IsNullOrEmpty ( directory ) )
            {
                throw new ArgumentNullException ( "directory" );
            }
            if ( String.IsNullOrEmpty ( file ) )
            {
                throw new ArgumentNullException ( "file" );
            }

            lock ( TheStorageLock )
            {
                AsyncHelpers.RunSync ( () => PlatformStorage.EnsureDirectoryExists ( storageType, directory ) );
                AsyncHelpers.RunSync ( () => PlatformStorage.DeleteFile ( 
                                                 storageType, directory, file, null ) );
            }
        }

        /// <summary>
        /// Static, so every Store instance and every static helper share this one lock, and all
        /// storage work in the process is serialized through it.
        /// </summary>
        private static readonly object          TheStorageLock  = new object ();

        #endregion
    }
}

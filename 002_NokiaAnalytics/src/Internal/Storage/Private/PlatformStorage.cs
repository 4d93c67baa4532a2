namespace Nokia.Analytics.Internal.Storage.Private
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading.Tasks;
    using Nokia.Analytics.Internal.Platform.Storage;

    /// <summary>
    /// Contains miscellaneous static storage functions
    /// </summary>
    internal class PlatformStorage
    {
        /// <summary>
        /// Utility method to ensure a directory exists. If it does not exist it will be created, along with all
        /// non-existant directories in it's heirarchy. For example if the storage root contained only folder "analytics"
        /// and this method was called to create "analytics/responses", folder "analytics" will remain and "responses"
        /// will be created for us.
        /// </summary>
        /// <param name="storageType"></param>
        /// <param name="directory"></param>
        public static async Task EnsureDirectoryExists(PlatformDirectoryFactory.StorageType storageType, string directory)
        {
            // A null result is the only signal of absence here; an existing directory is left
            // untouched and nothing is created.
            IPlatformDirectory isolatedStorageDirectory = await GetDirectory(storageType, directory);
            if (isolatedStorageDirectory == null)
            {
                await CreateDirectory(storageType, directory);
            }
        }

        /// <summary>
        /// Get a directory relative to the application storage root ( "/" )
        /// </summary>
        /// <param name="storageType"></param>
        /// <param name="directory">The path of the directory relative to the storage root.</param>
        /// <returns></returns>
        public static async Task<IPlatformDirectory> GetDirectory(PlatformDirectoryFactory.StorageType storageType, string directory)
        {
            IPlatformDirectory storageRoot = ApplicationStorageRoot(storageType);
            return await storageRoot.GetDirectory(directory);
        }

        /// <summary>
        /// Create a directory inside the application storage root ( "/" )
        /// </summary>
        /// <param name="storageType"></param>
        /// <param name="directory">The path to create relative to the storage root.</param>
        public static async Task CreateDirectory(PlatformDirectoryFactory.StorageType storageType, string directory)
        {
            // Empty and null are both rejected up front, so the root itself can never be passed on
            // to be created.
            if (string.IsNullOrEmpty(directory))
            {
                throw new ArgumentNullException("directory");
            }

            // Every failure below, including a failed existence check or a failed create, is
            // swallowed, so callers cannot tell whether the directory now exists.
            // EnsureDirectoryExists and CreateFile rely on a later lookup returning null instead
            // of an exception.
            try
            {
                // Returning early keeps a repeated call from reaching the platform create for a
                // path that is already there.
                if (await DirectoryExists(storageType, directory))
                {
                    return;
                }

                IPlatformDirectory storageRoot = ApplicationStorageRoot(storageType);
                await storageRoot.CreateDirectory(directory);
            }
            catch
            {
            } // no-op
        }

        /// <summary>
        /// Deletes any directory from the storage root ( "/" )
        /// </summary>
        /// <param name="storageType"></param>
        /// <param name="directory"></param>
        /// <param name="deleteContentOnly">
        /// False: The directory and all sub-directories and files are removed from the system.
        /// True: All the directory's sub-directories and files are removed from the system, yeilding a blank directory.
        /// </param>
        /// <returns></returns>
        public static async Task DeleteDirectory(PlatformDirectoryFactory.StorageType storageType, string directory, bool deleteContentOnly = true)
        {
            // A missing directory is not an error: the call just returns without deleting
            // anything.
            IPlatformDirectory isolatedStorageDirectory = await GetDirectory(storageType, directory);
            if (isolatedStorageDirectory != null)
            {
                // The parameter defaults to true, so a plain call empties the directory but keeps
                // it; pass false to remove the directory itself as well.
                await isolatedStorageDirectory.Delete(deleteContentOnly);
            }
        }

        /// <summary>
        /// Get all files in a directory of the storage root ( "/" ).
        /// </summary>
        /// <returns>
        /// A string list containing all the file names, including the directory path (eg. directoryPath/file). It
        /// contains directory names (eg. directoryPath/directory)
        /// </returns>
        /// <param name="storageType"></param>
        /// <param name="directory">
        /// A path to the directory that you want to search. It is relative to the storage root ( "/" ).
        /// If you would like to search the root directory you should set this to: "".
        /// </param>
        /// <param name="searchFormat"></param>
        public static async Task<List<string>> GetFiles(PlatformDirectoryFactory.StorageType storageType, string directory, string searchFormat)
        {
            // An empty list is returned both when the directory is missing and when it holds no
            // matches, so the two cases look the same to the caller.
            List<string> files = new List<string>();

            // Null or empty selects the storage root instead of a subdirectory, so "" and null
            // both list the root.
            if (!string.IsNullOrEmpty(directory))
            {
                IPlatformDirectory isolatedStorageDirectory = await GetDirectory(storageType, directory);

                if (isolatedStorageDirectory != null)
                {
                    files = await isolatedStorageDirectory.GetFiles(searchFormat);
                }
            }
            else
            {
                // The root listing goes through the same search filter as a subdirectory listing.
                files = await ApplicationStorageRoot(storageType).GetFiles(searchFormat);
            }

            return files;
        }

        /// <summary>
        /// Test if a directory relative to the storage root ( "/" ) exists
        /// </summary>
        /// <returns></returns>
        public static async Task<bool> DirectoryExists(PlatformDirectoryFactory.StorageType storageType, string directory)
        {
            bool exists = false;

            IPlatformDirectory isolatedStorageDirectory = await GetDirectory(storageType, directory);

            if (isolatedStorageDirectory != null)
            {
                exists = true;
            }

            return exists;
        }

        /// <summary>
        /// Test if a file exists inside the storage root ("/"). You can specify either the
        /// filename or a path to a file which is relative to the storage root.
        /// </summary>
        /// <param name="storageType"></param>
        /// <param name="directory"></param>
        /// <param name="fileName">
        /// The name of the file including path and extension relative to the storage root.
        ///  Must be a non-empty string.
        /// </param>
        /// <returns></returns>
        public static async Task<bool> FileExists(PlatformDirectoryFactory.StorageType storageType, string directory, string fileName)
        {
            // Empty is rejected with ArgumentNullException as well as null, matching the other
            // file methods.
            if (string.IsNullOrEmpty(fileName)) 
            {
                throw new ArgumentNullException("fileName");
            }

            bool fileExists = false;

            // Handle all the different cases of a path coming in e.g. it may come in as /thisfiles/myfile.txt or it may come in as 'myfile.txt'
            string reducedFileName = Path.GetFileName(fileName);

            // Only the bare name is kept, so the lookup always happens in the given directory and
            // any folder part of fileName is ignored.
            IPlatformDirectory folder = await GetDirectory(storageType, directory);
            if (folder != null)
            {
                fileExists = await folder.FileExists(reducedFileName);
            }
            else
            {
                // Unlike ReadFile, a missing directory throws here instead of reporting false.
                throw new ArgumentException("Directory does not exist", "directory");
            }

            return fileExists;
        }

        /// <summary>
        /// Delete a file from the isolated storage. You can specify either the filename or path to a file.
        /// </summary>
        /// <param name="fileName">
        /// The name of the file including path and extension relative to the storage root. Must be a non-empty string.
        /// </param>
        /// <param name="ageInMonths">
        /// The number of months from now a file must be older than in order to be deleted. This parameter is used for file trimming.
        /// (if we have more than 500 events in storage, we remove the oldest file where oldest is older than 2 months).
        /// Must be null to cause the file to be unconditionally deleted.
        /// </param>
        public static async Task<bool> DeleteFile(PlatformDirectoryFactory.StorageType storageType, string directory, string fileName, int? ageInMonths)
        {
            if (string.IsNullOrEmpty(fileName)) 
            {
                throw new ArgumentNullException("fileName");
            }

            bool deleted = false;

            // Unlike FileExists, fileName is passed through unreduced, so any path in it reaches
            // the platform directory as is.
            IPlatformDirectory folder = await GetDirectory(storageType, directory);

            if (folder != null)
            {
                // A null age deletes the file unconditionally; otherwise the platform directory
                // decides whether the file is old enough, and false may mean it was kept.
                deleted = await folder.DeleteFile(fileName, ageInMonths);
            }
            else
            {
                throw new ArgumentException("Directory does not exist", "directory");
            }

            return deleted;
        }

        /// <summary>
        /// Move a file
        /// </summary>
        /// <param name="sourceFileName">The file to move</param>
        /// <param name="destinationFileName">The new filename</param>
        public static async Task<bool> RenameFile(PlatformDirectoryFactory.StorageType storageType, string sourceDirectory, string sourceFileName, string destinationFileName)
        {
            // The directory is required here, unlike the other file methods, because the existence
            // check and the move both resolve it.
            if (string.IsNullOrEmpty(sourceDirectory))
            {
                throw new ArgumentNullException("sourceDirectory");
            }

            if (string.IsNullOrEmpty(sourceFileName))
            {
                throw new ArgumentNullException("sourceFileName");
            }

            if (string.IsNullOrEmpty(destinationFileName))
            {
                throw new ArgumentNullException("destinationFileName");
            }

            // let's check if source file exists. If not throw exception
            // XC Port: On WP8:Windows.Storage File.Move() Throws an exception only if the destination folder doesn't exist.
            bool fileExists = await FileExists(storageType, sourceDirectory, sourceFileName);
            // The existence check is done before the move so a missing source is reported as
            // FileNotFoundException and not left to the platform call.
            if (!fileExists)
            {
                throw new System.IO.FileNotFoundException("File to move does not exist");
            }

            bool moved = false;

            // The directory is looked up a second time after FileExists; if it vanished in
            // between, this branch throws ArgumentException.
            IPlatformDirectory folder = await GetDirectory(storageType, sourceDirectory);

            if (folder != null)
            {
                // The destination name is passed straight through, so it stays relative to the
                // same directory as the source.
                moved = await folder.MoveFile(sourceFileName, destinationFileName);
            }
            else
            {
                throw new ArgumentException("Directory does not exist", "sourceDirectory");
            }

            return moved;
        }

        /// <summary>
        /// Read a file's contents and return it as a byte array.
        /// </summary>
        /// <param name="fileName">
        /// The name of file to read including path and extension relative to the storage root. Must be a non-empty string.
        /// </param>
        public static async Task<byte[]> ReadFile(PlatformDirectoryFactory.StorageType storageType, string directory, string fileName)
        {
            if (string.IsNullOrEmpty(fileName)) 
            {
                throw new ArgumentNullException("fileName");
            }

            byte[] fileContents = null;

            IPlatformDirectory folder = await GetDirectory(storageType, directory);
            // A missing directory gives null rather than an exception, so callers must check the
            // result for null.
            if (folder != null)
            {
                fileContents = await folder.ReadFile(fileName);
            }

            return fileContents;
        }

        /// <summary>
        /// Write a file to the storage folder (i.e the directory, not the storage root).
        /// </summary>
        /// <param name="fileName">The name of the file. A path is also allowed and is relative to the storage root.</param>
        /// <param name="fileData">A byte array containing the file data.</param>
        /// <param name="replace">
        /// Set to false if you want to cause a UnauthorizedAccessException to be thrown if the file
        /// already exists. Default value is false;
        /// </param>
        public static async Task<bool> CreateFile(PlatformDirectoryFactory.StorageType storageType, string directory, string fileName, byte[] fileData, bool replace = false)
        {
            if (string.IsNullOrEmpty(fileName)) 
            {
                throw new ArgumentNullException("fileName");
            }

            // An empty array is treated like null, so zero-length files can never be written
            // through this method.
            if (fileData == null || fileData.Length == 0)
            {
                throw new ArgumentNullException("fileData");
            }

            bool fileCreated = false;

            // The directory is created first, so a write into a new folder such as
            // "analytics/responses" does not fail for lack of a parent.
            await EnsureDirectoryExists(storageType, directory);
            // The lookup is repeated because the create step swallows its errors; if the directory
            // still does not exist, the method returns false instead of throwing.
            IPlatformDirectory folder = await GetDirectory(storageType, directory);

            if (folder != null)
            {
                // With replace left false, an existing file is not overwritten and the platform
                // call raises UnauthorizedAccessException.
                fileCreated = await folder.CreateFile(fileName, fileData, replace);
            }

            return fileCreated;
        }

        /// <summary>
        /// Get the application storage root which is the root of the sandboxed part of storage.
        /// </summary>
        /// <returns></returns>
        private static IPlatformDirectory ApplicationStorageRoot(PlatformDirectoryFactory.StorageType storageType)
        {
            // Every public method resolves paths against this root, so the storage type chosen
            // here fixes which sandbox area all paths refer to.
            return PlatformDirectoryFactory.GetBaseDirectory(storageType);
        }
    }
}

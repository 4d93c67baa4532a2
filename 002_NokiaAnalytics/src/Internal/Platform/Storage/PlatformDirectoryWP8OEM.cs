using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.IO;
using Nokia.Analytics.Internal.Storage;

namespace Nokia.Analytics.Internal.Platform.Storage
{
    /// <summary>
    /// Defines the file operations from the OEM location
    /// </summary>
    class PlatformDirectoryWP8OEM : IPlatformDirectory
    {
        #region Members
        /// <summary>
        /// CLient base directoty
        /// </summary>
        private readonly string baseDirectory;
        #endregion

        #region Implementation of IPlatformDirectory
        /// <summary>
        /// Constructor
        /// </summary>
        public PlatformDirectoryWP8OEM()
        {
            // An empty base means bare file names pass through Path.Combine unchanged, so they
            // resolve against the process's current location.
            baseDirectory = string.Empty;
        }

        /// <summary>
        /// Protected constructor
        /// </summary>
        /// <param name="directory">Directory name</param>
        protected PlatformDirectoryWP8OEM(string directory)
        {
            // Every path this instance touches must sit in this directory; GetFileAndDirectory
            // rejects any other directory.
            baseDirectory = directory;
        }

        /// <summary>
        /// Ceack if a given file exists
        /// </summary>
        /// <param name="fileName">File name</param>
        /// <returns>True if file exists</returns>
        public async Task<bool> FileExists(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentNullException("fileName");
            }

            // A name without a directory resolves under baseDirectory. A full path is accepted
            // only when its directory matches baseDirectory, ignoring case.
            string name = GetFileForOperation(fileName);
            return System.IO.File.Exists(name);
        }

        /// <summary>
        /// Copy a file and delete it
        /// </summary>
        /// <param name="sourceFileName">Source file</param>
        /// <param name="destinationFileName">Destination file</param>
        /// <returns>True if successfuly copied</returns>
        public async Task<bool> MoveFile(string sourceFileName, string destinationFileName)
        {
            if (string.IsNullOrEmpty(sourceFileName))
            {
                throw new ArgumentNullException("sourceFileName");
            }
            if (string.IsNullOrEmpty(destinationFileName))
            {
                throw new ArgumentNullException("destinationFileName");
            }

            bool result = false;
            // This throws ArgumentException before the try block, so a bad source path reaches the
            // caller instead of returning false.
            string srcName = GetFileForOperation(sourceFileName);
            destinationFileName = System.IO.Path.Combine(baseDirectory, System.IO.Path.GetFileName(destinationFileName));
            // The destination's directory part is discarded and only its file name is kept. For
            // example, "x\\b.dat" becomes baseDirectory\\b.dat.
            try
            {
                // This actually moves the file
                System.IO.File.Copy(srcName, destinationFileName, true);
                // Delete runs only after Copy succeeds. If Delete throws, the copy stays at the
                // destination while the method still returns false.
                System.IO.File.Delete(srcName);
                result = true;
            }
            catch
            {
            }

            return result;
        }

        /// <summary>
        /// Delete file Async
        /// </summary>
        /// <param name="fileName">File name</param>
        /// <param name="ageInMonths">All files older than the given data</param>
        /// <returns>List of files</returns>
        public async Task<bool> DeleteFile(string fileName,int? ageInMonths)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentNullException("fileName");
            }

            bool result = false;

            // extract file path
            string filePath = GetFileForOperation(fileName);

            // filePath is already combined, and FileExists accepts it again only because its
            // directory equals baseDirectory.
            bool opResult = await FileExists(filePath);
            if (opResult)
            {
                try
                {
                    bool tryToDeleteFile = false;
                    DateTime thresholdDate = DateTime.Now;
                    bool filterAge = false;

                    // A null ageInMonths deletes the file unconditionally. CreateFile relies on
                    // this when replacing.
                    if(ageInMonths != null && ageInMonths.HasValue)
                    {
                        filterAge = true;
                    }

                    // check if we need to filter files by age
                    if (filterAge)
                    {
                        // With ageInMonths = 3 on 15 May, the threshold is 15 February. Files last
                        // written after that are kept.
                        thresholdDate = DateTime.Now.AddMonths(-ageInMonths.Value);
                    }

                    tryToDeleteFile = true;

                    // check if we need to filter files by age
                    if (filterAge)
                    {
                        // Query the OS for the file age. 
                        // Checking for CreationTime will not work beecause, this version of framework updates that paramer when the file is accessed 
                        DateTime fileDateChanged = System.IO.File.GetLastWriteTime(filePath);
                        // Last-write time is compared with local time, so a file written exactly
                        // at the threshold is deleted.
                        if (fileDateChanged > thresholdDate)
                        {
                            tryToDeleteFile = false;
                        }
                    }

                    if (tryToDeleteFile)
                    {
                        System.IO.File.Delete(filePath);
                    }

                    // True means no error occurred, even when the file was kept for being too new.
                    // False means the file was missing or an exception was swallowed.
                    result = true;
                }
                catch
                { }
            }

            return result;
        }

        /// <summary>
        /// Read the given file
        /// </summary>
        /// <param name="fileName">File name</param>
        /// <returns>File content</returns>
        public async Task<byte[]> ReadFile(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentNullException("fileName");
            }

            byte[] buffer = null;

            string name = GetFileForOperation(fileName);
            // A missing file yields a null buffer, not an exception.
            bool opResult = System.IO.File.Exists(name);

            if (opResult)
            {
                using (System.IO.FileStream fs = System.IO.File.Open(name, System.IO.FileMode.Open,System.IO.FileAccess.Read))
                {
                    if (!fs.CanRead)
                    {
                        throw new AnalyticsStoreException("The cache file " + name + "cannot be read");
                    }

                    // Read the source file into a byte array.
                    buffer = new byte[fs.Length];
                    // The whole file is read in one call, so its length must fit in an int.
                    fs.Read(buffer, 0, (int)fs.Length);
                    fs.Close();
                }                
            }

            return buffer;
        }

        /// <summary>
        /// Write to a given file
        /// </summary>
        /// <param name="fileName">File name</param>
        /// <param name="fileData">File content</param>
        /// <param name="replace">Replace if existing</param>
        /// <returns>True if successfuly saved</returns>
        public async Task<bool> CreateFile(string fileName, byte[] fileData, bool replace = false)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentNullException("fileName");
            }
            // An empty payload is rejected with the same exception as a null one.
            if ((null == fileData) || (0 == fileData.Length))
            {
                throw new ArgumentNullException("fileData");
            }

            bool result = false;
            string name = GetFileForOperation(fileName);

            // Without replace, the data is appended to any existing content. With replace, the old
            // file is deleted first, so the write starts from an empty file.
            if (replace)
            {
                bool opResult = await FileExists(name);
                if (opResult)
                {
                    await DeleteFile(name, null);
                }
            }

            try
            {  
                using (FileStream fs = System.IO.File.Open(name,System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Write))
                {
                    // Positioning at the end turns OpenOrCreate into an append.
                    fs.Position = fs.Length;
                    fs.Write(fileData, 0, fileData.Length);
                    fs.Close();
                    result = true;
                }
            }
            catch (Exception)
            {
                throw;
            }

            return result;
        }

        /// <summary>
        /// Obtain a directory object
        /// </summary>
        /// <param name="directory">Directory name</param>
        /// <returns>Directory object</returns>
        public async Task<IPlatformDirectory> GetDirectory(string directory)
        {
            IPlatformDirectory dir = null;

            try
            {
                // A directory that does not exist, or any I/O error, yields null instead of an
                // exception.
                if (System.IO.Directory.Exists(directory))
                {
                    dir = new PlatformDirectoryWP8OEM(directory);
                }
            }
            catch
            {
            }

            return dir;
        }

        /// <summary>
        /// Create a directory
        /// </summary>
        /// <param name="directory">Directory name</param>
        /// <returns>Directory object</returns>
        public async Task<IPlatformDirectory> CreateDirectory(string directory)
        {
            IPlatformDirectory dir = null;

            try
            {
                if (!System.IO.Directory.Exists(directory))
                {
                    System.IO.Directory.CreateDirectory(directory);
                }

                // The returned object is created whether or not the directory already existed.
                dir = new PlatformDirectoryWP8OEM(directory);
            }
            catch
            {
            }

            return dir;
        }

        /// <summary>
        /// /// List all files matching the given format
        /// </summary>
        /// <param name="searchFormat">Format</param>
        /// <returns>List of files</returns>
        public async Task<List<string>> GetFiles(string searchFormat)
        {
            List<string> files = null;
            string[] fileArr = null;

            if (string.IsNullOrEmpty(searchFormat))
            {
                fileArr = System.IO.Directory.GetFiles(baseDirectory);
            }
            else
            {
                fileArr = System.IO.Directory.GetFiles(baseDirectory, searchFormat);
            }

            // Callers always get a list, never null. It is empty when nothing matches.
            if ((null != fileArr) && (fileArr.Length > 0))
            {
                files = new List<string>(fileArr);
            }
            else
            {
                files = new List<string>();
            }

            return files;
        }

        /// <summary>
        /// Delete this directory and all content
        /// </summary>
        public async Task Delete(bool deleteContentOnly)
        {
            try
            {
                // Delete sub directories
                if (System.IO.Directory.Exists(baseDirectory))
                {
                    // Subdirectories are handled first because Directory.Delete without recursion
                    // requires the directory to be empty.
                    System.IO.DirectoryInfo[] subDirs = new System.IO.DirectoryInfo(baseDirectory).GetDirectories();
                    foreach (System.IO.DirectoryInfo subDir in subDirs)
                    {
                        PlatformDirectoryWP8OEM dir = new PlatformDirectoryWP8OEM(subDir.FullName);
                        await dir.Delete(false);
                    }

                    // Delete my content
                    await DeleteDirectoryContent();

                    // Delete DIR if needed
                    if (!deleteContentOnly)
                    {
                        // Any failure anywhere in this method is swallowed, so callers cannot tell
                        // whether the directory was removed.
                        System.IO.Directory.Delete(baseDirectory);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Delete directory content
        /// </summary>
        public async Task DeleteDirectoryContent()
        {
            try
            {
                if (System.IO.Directory.Exists(baseDirectory))
                {
                    string[] fileArr = System.IO.Directory.GetFiles(baseDirectory);
                    foreach (string file in fileArr)
                    {
                        // Directory.GetFiles returns paths that already include the directory.
                        // Path.Combine keeps a rooted second argument as is.
                        string name = System.IO.Path.Combine(baseDirectory, file);
                        System.IO.File.Delete(name);
                    }
                }
            }
            catch
            {
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Obtain the file name for the given file
        /// </summary>
        /// <param name="apiFileName">File name</param>
        /// <returns>Computed name</returns>
        private string GetFileForOperation(string apiFileName)
        {
            string directory = string.Empty;
            string fileName = string.Empty;

            GetFileAndDirectory(apiFileName, ref directory, ref fileName);

            // Check if directory was specified on the given file
            if (string.IsNullOrEmpty(directory))
            {
                // Use the default one
                directory = baseDirectory;
            }

            fileName = System.IO.Path.Combine(directory, fileName);
            return fileName;
        }

        /// <summary>
        /// Split file path on file name and directory
        /// </summary>
        /// <param name="filePath">File path</param>
        /// <param name="directory">Out directory name</param>
        /// <param name="fileName">Out file name</param>
        private void GetFileAndDirectory(string filePath, ref string directory, ref string fileName)
        {
            directory = string.Empty;
            fileName = string.Empty;

            directory = System.IO.Path.GetDirectoryName(filePath);
            fileName = System.IO.Path.GetFileName(filePath);

            // A path ending in a separator has no file name and is rejected.
            if (string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentException("Invalid file format, name missing", "filePath");
            }

            // If specified dir is diffeent than the default one
            if (!string.IsNullOrEmpty(directory) && (string.Compare(baseDirectory, directory, StringComparison.OrdinalIgnoreCase) != 0))
            {
                throw new ArgumentException("Invalid file format, wrong directory for search", "filePath");
            }
        }
        #endregion
    }
}

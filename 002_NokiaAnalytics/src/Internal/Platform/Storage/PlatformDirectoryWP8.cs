/*
 * Wraps the application's isolated storage as a directory object that lists, reads, writes, moves
 * and deletes files, and makes or removes subdirectories. Each instance is bound to one base path,
 * which is empty for the store root. Every file operation resolves its name through
 * GetFileForOperation, so only files directly inside that path can be reached. Most methods open a
 * fresh store per call and turn any storage exception into a null or false result. ReadFile
 * instead lets such exceptions pass through, and the name checks throw before any try block is
 * entered. The only awaits are calls to one another, so the work finishes before the returned
 * task.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Threading.Tasks;
using Nokia.Analytics;
using Nokia.Analytics.Internal.Storage;


namespace Nokia.Analytics.Internal.Platform.Storage
{
    internal class PlatformDirectoryWP8 : IPlatformDirectory
    {
        /// <summary>
        /// Path of this directory relative to the store root; empty means the root itself, and it
        /// is the only directory whose files GetFileAndDirectory accepts.
        /// </summary>
        private string baseDirectory;

        public PlatformDirectoryWP8()
        {
            baseDirectory = string.Empty;
        }

        /// <summary>
        /// Used for the objects returned by GetDirectory and CreateDirectory and for the recursion
        /// in Delete; the path is taken as given, relative to the store root.
        /// </summary>
        protected PlatformDirectoryWP8(string directory)
        {
            baseDirectory = directory;
        }

        async public Task<List<string>> GetFiles(string searchFormat)
        {
            string fileNameFormat = string.Empty;
            string[] fileNames;

            if (string.IsNullOrEmpty(searchFormat))
            {
                fileNameFormat = baseDirectory + @"/*";
            }
            else
            {
                fileNameFormat = Path.Combine(baseDirectory, searchFormat);
            }

            fileNames = IsolatedStorageFile.GetUserStoreForApplication().GetFileNames(fileNameFormat);

            return new List<string>(fileNames);
        }

        async public Task<IPlatformDirectory> GetDirectory(string directory)
        {
            IPlatformDirectory platformDirectory = null;

            // The argument is checked from the store root, not joined to baseDirectory; a missing
            // directory or any storage error yields null.
            try
            {
                using (var isoFile = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    if (isoFile.DirectoryExists(directory))
                    {
                        platformDirectory = new PlatformDirectoryWP8(directory);
                    }
                }
            }
            catch
            {
            }

            return platformDirectory;
        }

        async public Task<IPlatformDirectory> CreateDirectory(string directory)
        {
            IPlatformDirectory platformDirectory = null;

            try
            {
                using (var isoFile = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    // An existing directory is reused, so calling twice returns a wrapper both
                    // times; null comes back only when the store throws.
                    if (!isoFile.DirectoryExists(directory))
                    {
                        isoFile.CreateDirectory(directory);
                    }

                    platformDirectory = new PlatformDirectoryWP8(directory);
                }
            }
            catch
            {
            }

            return platformDirectory;
        }

        async public Task Delete(bool deleteContentOnly)
        {
            try
            {
                using (var isoFile = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    if (isoFile.DirectoryExists(baseDirectory))
                    {
                        // Subdirectories are deleted fully first, then the files, and the
                        // directory itself last, because isolated storage removes only an empty
                        // directory. GetDirectoryNames returns bare names, hence the Path.Combine.
                        // A failure part way is swallowed, and whatever was already removed stays
                        // deleted.
                        string[] subDirectories = isoFile.GetDirectoryNames(baseDirectory + @"/*");
                        if (subDirectories != null)
                        {
                            foreach (string subDirectory in subDirectories)
                            {
                                IPlatformDirectory subDirToDelete = new PlatformDirectoryWP8(Path.Combine(baseDirectory, subDirectory));
                                await subDirToDelete.Delete(false);
                            }
                        }

                        await DeleteDirectoryContent();

                        // With deleteContentOnly true the emptied directory is kept, but nested
                        // subdirectories are still removed entirely since they were called with
                        // false.
                        if (!deleteContentOnly)
                        {
                            isoFile.DeleteDirectory(baseDirectory);
                        }
                    }
                }
            }
            catch
            {
            }
        }

        async public Task DeleteDirectoryContent()
        {
            try
            {
                using (var isoFile = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    if (isoFile.DirectoryExists(baseDirectory))
                    {
                        // Only files are removed here; subdirectories stay, which is why Delete
                        // handles them first.
                        string[] fileNames = isoFile.GetFileNames(baseDirectory + @"/*");
                        foreach (string fileName in fileNames)
                        {
                            string fullName = Path.Combine(baseDirectory, fileName);
                            isoFile.DeleteFile(fullName);
                        }
                    }
                }
            }
            catch
            {
            }
        }

        async public Task<bool> FileExists(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentNullException("fileName");
            }

            bool ret = false;
            // Name validation runs outside the try, so a name pointing at another directory throws
            // instead of returning false; storage errors return false.
            string fullFileName = GetFileForOperation(fileName);

            try
            {
                using (var isoFile = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    ret = isoFile.FileExists(fullFileName);
                }
            }
            catch
            {
            }

            return ret;
        }

        async public Task<bool> DeleteFile(string fileName, int? ageInMonths)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentNullException("fileName");
            }

            bool ret = false;
            string fullFileName = GetFileForOperation(fileName);

            // FileExists resolves the already-full name again, which passes because its directory
            // part is the base path.
            bool fileExists = await FileExists(fullFileName);
            if (fileExists)
            {
                try
                {
                    using (var isoFile = IsolatedStorageFile.GetUserStoreForApplication())
                    {
                        // An age limit applies only when ageInMonths has a value; with null the
                        // file is deleted unconditionally, which CreateFile relies on.
                        bool deleteFile = ageInMonths.HasValue && (ageInMonths.HasValue);
                        DateTime older = DateTime.Now;

                        bool continueToDelete = true;

                        if (deleteFile)
                        {
                            older = DateTime.Now.AddMonths(-ageInMonths.Value);
                        }

                        if (deleteFile)
                        {
                            // check file age
                            DateTime fileDate = isoFile.GetLastWriteTime(fullFileName).DateTime;
                            // Files written after the cutoff are kept; with ageInMonths 3, a file
                            // last written two months ago is newer than the cutoff and survives.
                            if (fileDate > older)
                            {
                                continueToDelete = false;
                            }
                        }

                        if (continueToDelete)
                        {
                            isoFile.DeleteFile(fullFileName);
                        }
                        // True means the call ran without error, including when the file was kept
                        // for being too new; false means the file was missing or the store threw.
                        ret = true;
                    }
                }
                catch
                {
                }
            }

            return ret;
        }

        async public Task<bool> MoveFile(string sourceFileName, string destinationFileName)
        {
            bool ret = false;

            if (string.IsNullOrEmpty(sourceFileName))
            {
                throw new ArgumentNullException("sourceFileName");
            }

            if (string.IsNullOrEmpty(destinationFileName))
            {
                throw new ArgumentNullException("destinationFileName");
            }

            string fullSourceFileName = GetFileForOperation(sourceFileName);
            // Only the destination's file name is kept and placed in this directory, so any
            // directory part given for it is discarded.
            destinationFileName = Path.Combine(baseDirectory, Path.GetFileName(destinationFileName));

            try
            {
                using (var isoFile = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    // The move is a copy with overwrite followed by deleting the source; if the
                    // delete throws, the copy stays and false is returned.
                    isoFile.CopyFile(fullSourceFileName, destinationFileName, true);
                    isoFile.DeleteFile(fullSourceFileName);
                    ret = true;
                }
            }
            catch
            {
            }

            return ret;
        }

        async public Task<byte[]> ReadFile(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentNullException("fileName");
            }

            byte[] data = null;
            string fullFileName = GetFileForOperation(fileName);

            // Unlike the other methods there is no try here, so storage exceptions reach the
            // caller; a missing file returns null rather than throwing.
            using (var isoFile = IsolatedStorageFile.GetUserStoreForApplication())
            {
                bool fileExists = isoFile.FileExists(fullFileName);
                if (fileExists)
                {
                    using (IsolatedStorageFileStream fileStream = isoFile.OpenFile(
                                fullFileName,
                                FileMode.Open,
                                FileAccess.Read))
                    {
                        if (!fileStream.CanRead)
                        {
                            throw new AnalyticsStoreException("The cache file " + fullFileName + "cannot be read");
                        }

                        // The whole file is read into one buffer sized from the stream length.
                        data = new byte[fileStream.Length];
                        fileStream.Read(data, 0, (int)fileStream.Length);
                        fileStream.Close();
                    }
                }
            }

            return data;
        }

        async public Task<bool> CreateFile(string fileName, byte[] fileData, bool replace = false)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentNullException("fileName");
            }

			// An empty array is rejected like null, so empty files cannot be created this way.
			if (fileData == null || fileData.Length == 0)
			{
                throw new ArgumentNullException("fileData");
            }

            bool ret = false;
            string fullFileName = GetFileForOperation(fileName);

            // With replace, the existing file is first removed through DeleteFile with no age
            // limit, so the write starts on a new file.
            if (replace)
            {
                bool fileExists = await this.FileExists(fullFileName);
                if (fileExists)
                {
                    await this.DeleteFile(fullFileName, null);
                }
            }

            try
            {
                using (var isoFile = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    using (var fileStream = isoFile.OpenFile(fullFileName, FileMode.OpenOrCreate, FileAccess.Write))
                    {
                        // Writing starts at the current end, so without replace the data is
                        // appended: an existing 10-byte file given 5 bytes becomes 15 bytes, with
                        // the new ones at offsets 10 to 14.
                        fileStream.Position = fileStream.Length;
                        fileStream.Write(fileData, 0, fileData.Length);
                        fileStream.Close();


                        ret = true;
                    }
                }
            }
            catch
            {
            }

            return ret;
        }


        /// <summary>
        /// Turns a caller's name into a store path inside baseDirectory: "a.dat" with base "logs"
        /// becomes "a.dat" under "logs", and a name that already carries the base path resolves to
        /// the same path.
        /// </summary>
        private string GetFileForOperation(string apiFileName)
        {
            string directory = string.Empty;
            string fileName = string.Empty;

            GetFileAndDirectory(apiFileName, out directory, out fileName);
            if (string.IsNullOrEmpty(directory))
            {
                directory = baseDirectory;
            }

            fileName = Path.Combine(directory, fileName);
            return fileName;
        }

        /// <summary>
        /// Splits the path and rejects two kinds of name: one with no file part, such as a name
        /// ending in a separator, and one whose directory differs from baseDirectory. The directory
        /// check is ordinal and case-insensitive, so for base "logs" the name "Logs/a.dat" is
        /// accepted while "other/a.dat" throws.
        /// </summary>
        private void GetFileAndDirectory(string filePath, out string directory, out string fileName)
        {
            directory = string.Empty;
            fileName = string.Empty;

            directory = Path.GetDirectoryName(filePath);
            fileName = Path.GetFileName(filePath);

            if (string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentException(@"Invalid file format, name missing", "filePath");
            }

            // test if the path is in the base directory of the file name
            if (!string.IsNullOrEmpty(directory) && (string.Compare(baseDirectory, directory, StringComparison.OrdinalIgnoreCase) != 0))
            {
                throw new ArgumentException(@"Invalid file format, wrong directory for search", "filePath");
            }
        }
    }
}

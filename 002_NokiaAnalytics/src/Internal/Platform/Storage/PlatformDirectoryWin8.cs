/*
 * Implements IPlatformDirectory over a WinRT StorageFolder, by default the app's local folder,
 * with async listing, creation, reading, moving and deletion of files and subfolders. Each file
 * operation first reduces the caller's name to a bare file name through GetFileAndDirectory, which
 * rejects paths outside this folder. It then scans the folder's top-level files with SearchMatch,
 * which supports a single '*' wildcard. Most file operations act only when exactly one file
 * matches. Subfolders are wrapped in new instances over the child folder, and Delete recurses
 * through them depth-first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Windows.Storage;
using Windows.Storage.Streams;

namespace Nokia.Analytics.Internal.Platform.Storage
{
    internal class PlatformDirectoryWin8 : IPlatformDirectory
    {
        /// <summary>
        /// The folder every operation works on; it is set once in a constructor and never
        /// reassigned.
        /// </summary>
        private StorageFolder baseDirectory;
        /// <summary>
        /// The default instance works on the app's local data folder.
        /// </summary>
        public PlatformDirectoryWin8()
           : this(ApplicationData.Current.LocalFolder)
        { }

        /// <summary>
        /// Lets GetDirectory, CreateDirectory and Delete wrap a child folder in a new instance, so
        /// that all of its operations are scoped to that folder.
        /// </summary>
        protected PlatformDirectoryWin8(StorageFolder folder)
        {
            baseDirectory = folder;
        }

        /// <summary>
        /// Returns full paths (StorageFile.Path), not bare names. A null or empty pattern lists
        /// every top-level file; otherwise names are filtered through SearchMatch. Subfolders are
        /// not searched.
        /// </summary>
        public async Task<List<string>> GetFiles(string searchFormat)
        {
            List<StorageFile> allFiles = null;

            if (string.IsNullOrEmpty(searchFormat))
                allFiles = await InternalFindAllFiles();
            else
                allFiles = await InternalFindFiles(searchFormat);

            List<string> result = new List<string>();
            foreach (var file in allFiles)
                result.Add(file.Path);

            return result;
        }

        public async Task<IPlatformDirectory> GetDirectory(string directory)
        {
            if (string.IsNullOrEmpty(directory))
                throw new ArgumentNullException("directory");

            IPlatformDirectory result = null;
            StorageFolder folder = null;

            try
            {
                // TryGetItemAsync yields null for a missing name, and the cast yields null when
                // the name is a file, so both cases return null rather than throwing. An exception
                // from the lookup also leaves the result null.
                var storageItem = await baseDirectory.TryGetItemAsync(directory);
                folder = storageItem as StorageFolder;
                if (folder != null)
                    result = new PlatformDirectoryWin8(folder);
            }
            catch (Exception ex)
            { }

            return result;
        }

        public async Task<IPlatformDirectory> CreateDirectory(string directory)
        {
            if (string.IsNullOrEmpty(directory))
                throw new ArgumentNullException("directory");

            IPlatformDirectory result = null;
            StorageFolder folder = null;

            try
            {
                // FailIfExists makes an existing folder of that name raise, and the catch turns
                // that into a null result, so a non-null return means a new folder was created.
                folder = await baseDirectory.CreateFolderAsync(directory, CreationCollisionOption.FailIfExists);
                if (folder != null)
                    result = new PlatformDirectoryWin8(folder);
            }
            catch (Exception ex)
            { }

            return result;
        }

        public async Task Delete(bool deleteContentOnly)
        {
            // Subfolders are removed first, each recursively and entirely through Delete(false),
            // so this folder holds only files when its own content is cleared and can then be
            // deleted itself.
            List<StorageFolder> directories = await InternalFindSubFolders();

            foreach (StorageFolder subFolder in directories)
            {
                await new PlatformDirectoryWin8(subFolder).Delete(false);
            }

            await this.DeleteDirectoryContent();

            // With deleteContentOnly set, the folder itself survives but is left without files or
            // subfolders.
            if (deleteContentOnly == false)
            {
                try
                {
                    await baseDirectory.DeleteAsync();
                }
                catch (Exception ex)
                { }
            }
        }

        public async Task DeleteDirectoryContent()
        {
            // Only direct files are deleted here and subfolders are left alone, which is why
            // Delete handles them separately beforehand.
            var files = await InternalFindAllFiles();
            foreach (var file in files)
            {
                await file.DeleteAsync();
            }
        }

        public async Task<bool> FileExists(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                throw new ArgumentNullException("fileName");

            string searchFormat = GetFileForOperation(fileName);
            List<StorageFile> foundFiles = await InternalFindFiles(searchFormat);
            // No match gives false, and so does a wildcard pattern that matches two or more files.
            return foundFiles.Count == 1;
        }

        public async Task<bool> DeleteFile(string fileName, int? ageInMonths)
        {
            if (string.IsNullOrEmpty(fileName))
                throw new ArgumentNullException("fileName");

            bool result = false;

            string searchFormat = GetFileForOperation(fileName);
            List<StorageFile> foundFiles = await InternalFindFiles(searchFormat);

            if (foundFiles.Count == 1)
            {
                // checkDate is set when ageInMonths has a value; without one, the matched file is
                // deleted unconditionally.
                bool checkDate = ageInMonths.HasValue && ageInMonths.Value != null;
                DateTime thresholdDate = DateTime.Now;
                bool needToDelete = true;

                if (checkDate)
                {
                    thresholdDate = DateTime.Now;
                    // For ageInMonths of 3, the threshold is three months before now, and a file
                    // created after that point is kept.
                    thresholdDate = thresholdDate.AddMonths(-ageInMonths.Value);
                }

                if (checkDate && (foundFiles[0].DateCreated > thresholdDate))
                    needToDelete = false;

                if (needToDelete)
                    await foundFiles[0].DeleteAsync();

                // True reports that exactly one file matched, even when the age test kept it from
                // being deleted.
                result = true;
            }

            return result;
        }

        public async Task<bool> MoveFile(string sourceFileName, string destinationFileName)
        {
            if (string.IsNullOrEmpty(sourceFileName))
                throw new ArgumentNullException("sourceFileName");

            if (string.IsNullOrEmpty(destinationFileName))
                throw new ArgumentNullException("destinationFileName");

            bool result = false;

            // The source name goes through GetFileForOperation, so a full path here matches by its
            // file name.
            List<StorageFile> foundFiles = await InternalFindFiles(GetFileForOperation(sourceFileName));
            if ((foundFiles != null) && (foundFiles.Count == 1))
            {
                // The file stays in this folder under destinationFileName, which is used as given,
                // and any file already bearing that name is replaced.
                await foundFiles[0].MoveAsync(baseDirectory, destinationFileName, NameCollisionOption.ReplaceExisting);
                result = true;
            }

            return result;
        }

        public async Task<byte[]> ReadFile(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                throw new ArgumentNullException("fileName");

            byte[] fileData = null;
            string operationName = GetFileForOperation(fileName);
            // Returns null unless exactly one file matches.
            List<StorageFile> foundFiles = await InternalFindFiles(operationName);
            if (foundFiles.Count == 1)
            {
                using (IRandomAccessStreamWithContentType stream = await foundFiles[0].OpenReadAsync())
                {
                    // The whole file is read in one call sized to the stream length. The array is
                    // sized from the buffer actually returned, so it holds only the bytes that
                    // were read.
                    var buffer = new Windows.Storage.Streams.Buffer((uint)stream.Size);
                    IBuffer bytes = await stream.ReadAsync(buffer, (uint)stream.Size, InputStreamOptions.None);

                    using (var reader = DataReader.FromBuffer(bytes))
                    {
                        fileData = new byte[bytes.Length];
                        reader.ReadBytes(fileData);
                    }
                }
            }

            return fileData;
        }

        public async Task<bool> CreateFile(string fileName, byte[] fileData, bool replace = false)
        {
            if (string.IsNullOrEmpty(fileName))
                throw new ArgumentNullException("fileName");

            // Empty data is rejected in the same way as null data.
            if ((fileData == null) || (fileData.Length == 0))
                throw new ArgumentNullException("fileData");

            bool result = false;

            string operationName = GetFileForOperation(fileName);
            CreationCollisionOption openType = CreationCollisionOption.ReplaceExisting;

            // Without replace, an existing file is opened rather than recreated, and the seek
            // below places the write at its end, so the data is appended.
            if (!replace)
                openType = CreationCollisionOption.OpenIfExists;

            // The file is created from the stripped name, which was validated above.
            StorageFile newFile = await baseDirectory.CreateFileAsync(operationName, openType);

            if (newFile != null)
            {
                // Writes through a transacted stream take effect in the file only when CommitAsync
                // completes.
                using (var stream = await newFile.OpenTransactedWriteAsync())
                {
                    if (stream.Stream.Size > 0)
                        stream.Stream.Seek(stream.Stream.Size);

                    using (var writer = new DataWriter(stream.Stream))
                    {
                        writer.WriteBytes(fileData);
                        IBuffer buffer = writer.DetachBuffer();

                        try
                        {
                            uint localBufferLength = await stream.Stream.WriteAsync(buffer);
                            await stream.CommitAsync();

                            // True only when every byte of the detached buffer was written and the
                            // commit completed; an exception during either step leaves it false.
                            result = localBufferLength == buffer.Length;
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Lists only the direct child folders of the base folder, not nested ones.
        /// </summary>
        private async Task<List<StorageFolder>> InternalFindSubFolders()
        {
            List<StorageFolder> result = new List<StorageFolder>();

            var items = await baseDirectory.GetItemsAsync();

            foreach (var item in items)
            {
                if (item is StorageFolder)
                    result.Add(item as StorageFolder);
            }

            return result;
        }

        /// <summary>
        /// Lists only direct child files. Every lookup goes through here, so each call re-reads the
        /// folder's items.
        /// </summary>
        private async Task<List<StorageFile>> InternalFindAllFiles()
        {
            List<StorageFile> result = new List<StorageFile>();

            var items = await baseDirectory.GetItemsAsync();

            foreach (var item in items)
            {
                if (item is StorageFile)
                    result.Add(item as StorageFile);
            }

            return result;
        }

        private bool SearchMatch(string source, string format)
        {
            bool result = false;

            // Only the first '*' is a wildcard: the part before it must match the start of the
            // name and the part after it the end, both case-sensitive. For "log*.txt" the name
            // must be at least 5 chars ('*' at 3, so suffixStart + 1 = 5), start with "log" and end with
            // ".txt".
            if (format.Contains("*"))
            {
                int pos = format.IndexOf("*");
                int suffixStart = pos + 1;

                // The first test keeps source.Substring(0, pos) in range. The second makes source
                // at least as long as the suffix, so the suffix Substring below cannot start at a
                // negative index.
                if (source.Length >= (suffixStart + 1) && source.Length >= (format.Length - suffixStart))
                {
                    string tmp = source.Substring(0, pos);
                    string tmp2 = format.Substring(0, pos);
                    if (string.Compare(tmp, tmp2) == 0)
                    {
                        tmp = format.Substring(suffixStart);
                        // The prefix and suffix are checked separately and may overlap: "ab*ba"
                        // matches "aba" since the length test only requires suffixStart + 1 chars.
                        tmp2 = source.Substring(source.Length - tmp.Length);
                        if (string.Compare(tmp, tmp2) == 0)
                        {
                            result = true;
                        }
                    }
                }
            }
            else
            {
                // Without a wildcard the whole name must match, ignoring case, unlike the
                // case-sensitive wildcard branch.
                if (string.Compare(source, format, StringComparison.OrdinalIgnoreCase) == 0)
                    result = true;
            }

            return result;
        }

        /// <summary>
        /// Filters the result of InternalFindAllFiles with SearchMatch against each file's bare
        /// Name, so the pattern must not contain a directory part.
        /// </summary>
        private async Task<List<StorageFile>> InternalFindFiles(string searchFormat)
        {
            List<StorageFile> result = new List<StorageFile>();

            var allFiles = await InternalFindAllFiles();

            foreach (var item in allFiles)
            {
                if (SearchMatch(item.Name, searchFormat))
                    result.Add(item);
            }

            return result;
        }

        /// <summary>
        /// Reduces a name or path to its file-name part, throwing ArgumentException when the name
        /// is missing or the path points elsewhere. For a base folder at C:\data, "C:\data\a.bin"
        /// yields "a.bin".
        /// </summary>
        private String GetFileForOperation(String /* IN */ apiFileName)
        {
            string directory = string.Empty;
            string result = string.Empty;
            GetFileAndDirectory(apiFileName, out directory, out result);
            return result;
        }

        private void GetFileAndDirectory(
            string /* IN */ filePath,
            out string directory,
            out string fileName)
        {
            directory = string.Empty;
            fileName = string.Empty;

            directory = Path.GetDirectoryName(filePath);
            fileName = Path.GetFileName(filePath);

            if (string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentException("Invalid file format, name missing", "filePath");
            }
            // A bare name has no directory part and passes. A path is accepted only if its
            // directory equals this folder's path, ignoring case, so files in subfolders cannot be
            // addressed through this instance.
            if (!string.IsNullOrEmpty(directory) && string.Compare(baseDirectory.Path, directory, StringComparison.OrdinalIgnoreCase) != 0)
            {
                throw new ArgumentException("Invalid file format, wrong directory for search", "filePath");
            }
        }
    }
}

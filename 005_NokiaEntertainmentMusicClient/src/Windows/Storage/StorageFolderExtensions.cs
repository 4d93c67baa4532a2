/*
 * Adds async StorageFolder helpers that list files older than a cutoff, query files by type
 * patterns, check whether a name exists, and fetch the first file whose name matches a search
 * filter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Windows.Storage;
using Windows.Storage.Search;

namespace Windows.Storage
{
    public static class StorageFolderExtensions
    {
        private const long HResultFileDoesntExist = 2147942402;

        /* Returns a list of the files that were created longer than the given cutoff in this folder */
        public static async Task<IList<StorageFile>> GetStaleFilesAsync(this StorageFolder folder, TimeSpan staleCutoff)
        {
            // Every file in the folder is loaded first and then filtered in memory, so the cost
            // grows with the folder size.
            var files = await folder.GetFilesAsync();

            var tooOldFiles = files.Where(
                (file) =>
                {
                    DateTimeOffset now = DateTime.UtcNow;
                    DateTimeOffset createTime = file.DateCreated;

                    // Both sides are compared in UTC. With a cutoff of 7 days, a file created 8
                    // days ago is returned and one created 6 days ago is not.
                    return now - createTime.ToUniversalTime() > staleCutoff;
                }
            );

            return tooOldFiles.ToList();
        }

        /* Get StorageFiles for a given set of patterns, which you can then use to delete them all in one async operation */
        public static async Task<IReadOnlyList<StorageFile>> GetFilesAsync(this StorageFolder folder, params string[] patterns)
        {
            // The patterns become the file-type filter of QueryOptions, so entries such as ".tmp"
            // select by extension.
            var queryOptions = new QueryOptions(CommonFileQuery.DefaultQuery, patterns);
            StorageFileQueryResult queryResult = folder.CreateFileQueryWithOptions(queryOptions);
            IReadOnlyList<StorageFile> files = await queryResult.GetFilesAsync();

            return files;
        }

        public static async Task<bool> FileExists(this StorageFolder folder, string fileName)
        {
            // TryGetItemAsync yields null rather than throwing when nothing has that name, and it
            // matches folders as well as files.
            var item = await folder.TryGetItemAsync(fileName);
            return item != null;
        }

        public static async Task<StorageFile> TryGetFile(this StorageFolder folder, string fileName)
        {
            QueryOptions queryOptions = new QueryOptions(Windows.Storage.Search.CommonFolderQuery.DefaultQuery);
            queryOptions.UserSearchFilter = "System.FileName:\"" + fileName + "\"";

            var queryResult = folder.CreateFileQueryWithOptions(queryOptions);
            // Only the first result is requested; with no match the list is empty and null is
            // returned.
            IReadOnlyList<StorageFile> results = await queryResult.GetFilesAsync(0, 1);

            return results.FirstOrDefault();
        }

        /// <summary>
        /// Being conditional on DEBUG, calls to this method are dropped from other builds.
        /// </summary>
        [global::System.Diagnostics.Conditional("DEBUG")]
        private static void ValidateFilename(string filename)
        {
            if (string.IsNullOrEmpty(filename))
                throw new ArgumentNullException("filename");

            // valid filename chars check, per MSDN:
            // http://msdn.microsoft.com/en-us/library/windows/apps/system.io.isolatedstorage.isolatedstoragefilestream.isolatedstoragefilestream.aspx
            foreach (var c in Path.GetInvalidFileNameChars())
            {
                if (filename.Contains(c.ToString()))
                {
                    string message = string.Format("Invalid character {0} in filename {1}", c, filename);
                    throw new InvalidOperationException(message);
                }
            }
        }
    }
}

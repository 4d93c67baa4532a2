/*
 * Asynchronous directory abstraction covering listing, nested lookup and creation, and file
 * existence, read, create, move and delete, each returning a Task.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Nokia.Analytics.Internal.Platform.Storage
{
    internal interface IPlatformDirectory
    {
        Task<List<string>> GetFiles(string searchFormat);

        Task<IPlatformDirectory> GetDirectory(string directory);

        Task<IPlatformDirectory> CreateDirectory(string directory);

        Task Delete(bool deleteContentOnly);

        Task DeleteDirectoryContent();

        Task<bool> FileExists(string fileName);

        Task<bool> DeleteFile(string fileName, int?ageInMonths);

        Task<bool> MoveFile(string sourceFileName, string destinationFileName);

        Task<byte[]> ReadFile(string fileName);

        /// <summary>
        /// When callers omit replace, it defaults to false.
        /// </summary>
        Task<bool> CreateFile(string fileName, byte[] fileData, bool replace = false);
    }
}

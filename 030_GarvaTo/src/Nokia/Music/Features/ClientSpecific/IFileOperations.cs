using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace Nokia.Music.Features.ClientSpecific
{
    /// <summary>
    /// File system access keyed by internal virtual paths, which CreateFullNativePath maps to
    /// native ones.
    /// </summary>
    public interface IFileOperations
    {
        Task CleanDirectoryAsync(string directory);
        Task CreateDirectoryAsync(string directory);
        Task CreateDirectoryIfDoesntExistAsync(string path);

        /// <summary>
        /// Create a write stream.  Don't forget to flush the stream before disposing!
        /// </summary>
        /// <param name="path">Path of the file</param>
        Task<Stream> CreateFileWriteStreamAsync(string path);
        
        /// <summary>
        /// Create a native path from our internal virtual path.
        /// </summary>
        string CreateFullNativePath(string path);
        
        /// <summary>
        /// Same mapping as CreateFullNativePath, returned as a Uri.
        /// </summary>
        Uri CreateFullNativeUri(string path);

        Task DeleteAsync(string saveName);
        Task<bool> DirectoryExistsAsync(string directory);
        Task<bool> ExistsAsync(string saveName);
        Task<IEnumerable<string>> FetchFilesInDirectoryAsync(string path);
        Task<Stream> ReadFileStreamAsync(string path);
        /// <summary>
        /// Tells local paths apart so callers can choose the right access route.
        /// </summary>
        bool IsLocalPath(string path);
        /// <summary>
        /// When encrypt is true the file is encrypted as it is moved; it defaults to false.
        /// </summary>
        Task MoveFile(string path, string destinationPath, bool encrypt = false);
    }
}

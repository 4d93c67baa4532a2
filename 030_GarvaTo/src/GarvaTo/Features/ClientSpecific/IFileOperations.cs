/*
 * File and directory operations over string paths. Creating, reading, writing, moving, deleting,
 * existence checks and listing are asynchronous. Building a full native path or Uri and testing
 * whether a path is local are synchronous.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace GarvaTo.Features.ClientSpecific
{
    public interface IFileOperations
    {
        Task CleanDirectoryAsync( string directory );

        Task CreateDirectoryIfDoesntExistAsync( string path );

        Task<Stream> CreateFileWriteStreamAsync( string path );

        /// <summary>
        /// includeVersion defaults to true, so a caller that wants the path without it must pass
        /// false.
        /// </summary>
        string CreateFullNativePath( string path, bool includeVersion = true );

        Uri CreateFullNativeUri( string path );

        Task DeleteAsync( string saveName );

        Task<bool> DirectoryExistsAsync( string directory);

        Task<bool> ExistsAsync( string saveName );

        Task<IEnumerable<string>> FetchFilesInDirectoryAsync( string path );

        Task<IEnumerable<string>> FetchFilesInRootAsync();

        Task<Stream> ReadFileStreamAsync( string path );

        bool IsLocalPath( string path );

        Task MoveFile( string path, string destinationPath, bool encrypt = false );
    }
}

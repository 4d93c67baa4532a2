namespace Nokia.Utilities.Serialisation
{
    using System.Collections.Generic;
    using System.IO;
    using System.Threading.Tasks;
    using Network;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// provides a means to serialise/deserialise objects to and from various serialisers (XML etc)
    /// </summary>
    public interface ISerialiser
    {
        /// <summary>
        /// Returns the amount of free space in apps private isolated storage.
        /// </summary>
        long AvailableFreeSpace { get; }

        /// <summary>
        /// Apply a function to a file stream in the user store.
        /// </summary>
        /// <param name="stream">Function to call to apply to the open stream</param>
        /// <param name="filePath">Path to open</param>
        void ApplyToFileStream(System.Action<Stream> stream, string filePath);

        /// <summary>
        /// Copy the named file to the given stream.
        /// This method reads all the contents of the here named file and replaces the contents
        /// in the referenced stream with this files contents.
        /// </summary>
        /// <param name="stream">Target stream</param>
        /// <param name="fileName">File to copy from</param>
        void CopyTo(Stream stream, string fileName);

        /// <summary>
        /// Copy the named file to the given stream.
        /// This method reads all the contents of the here named file and replaces the contents
        /// in the referenced stream with this files contents.
        /// </summary>
        /// <param name="stream">Target stream</param>
        /// <param name="fileName">File to copy from</param>
        /// <param name="append">true to append, otherwise false</param>
        void CopyTo(Stream stream, string fileName, bool append);

        /// <summary>
        /// Copy a web response stream to isolated storage location.
        /// </summary>
        /// <param name="response">Web response instance</param>
        /// <param name="isolatedStoragePath">Isolated storage path to write to</param>
        /// <returns>True if operation was successful, false otherwise</returns>
        bool CopyWebResponseToFile(IHttpWebResponse response, string isolatedStoragePath);

        /// <summary>
        /// Create a MemoryStream instance backed up by contents of the given path in isolated storage.
        /// </summary>
        /// <param name="filename">Path in isolated storeage containing file contents</param>
        /// <returns>The memory stream instance</returns>
        MemoryStream CreateMemoryStream(string filename);

        /// <summary>
        /// deserialise an object from the given file
        /// </summary>
        /// <typeparam name="T">the type of object to deserialise</typeparam>
        /// <param name="fileName">the full file path to deserialise from</param>
        /// <returns>an instance of type T</returns>
        T Deserialize<T>(string fileName) where T : class;

        /// <summary>
        /// Destroy/delete the named file.
        /// </summary>
        /// <param name="fileName">File to destroy</param>
        void Destroy(string fileName);

        /// <summary>
        /// Destroy/delete all files matching a pattern.
        /// </summary>
        /// <param name="filePattern">File pattern (*-wildcards are expanded)</param>
        void DestroyAll(string filePattern);

        /// <summary>
        /// Destroy/delete a folder.
        /// </summary>
        /// <param name="folder">Folder to destroy</param>
        void DestroyFolder(string folder);

        /// <summary>
        /// Ensures that the named folder exist in the private isolated storage
        /// </summary>
        /// <param name="folderName">named folder</param>
        void EnsureFolderExists(string folderName);

        /// <summary>
        /// Ensures that the path for the named file exists in the private isolated storage
        /// </summary>
        /// <param name="fileName">named path</param>
        void EnsureFolderExistsForFilePath(string fileName);

        /// <summary>
        /// Checks if the Shared Media folder exists.
        /// If the folder does not exist creates one
        /// </summary>
        void EnsureSharedMediaFolderExists();

        /// <summary>
        /// Ensures that the Shared Shell Web Cache directory exists
        /// </summary>
        void EnsureSharedShellFolderExists();

        /// <summary>
        /// Check existence of the named file.
        /// </summary>
        /// <param name="fileName">File to check</param>
        /// <returns>True if file exists, otherwise false</returns>
        bool Exists(string fileName);

        /// <summary>
        /// Check existence of the named file.
        /// </summary>
        /// <param name="fileName">File to check</param>
        /// <returns>Task that returns true if file exists, otherwise false</returns>
        Task<bool> ExistsAsync(string fileName);

        /// <summary>
        /// Wrapper around the IsolatedStorageFile.FastMove method but it locks the file first.
        /// </summary>
        /// <param name="filenameFrom">Origin path</param>
        /// <param name="filenameTo">Destination path</param>
        void FastMove(string filenameFrom, string filenameTo);

        /// <summary>
        /// Get all files in isolated storeage matching a path and pattern (* wildcards expanded).
        /// </summary>
        /// <param name="path">Path</param>
        /// <param name="searchTerm">Pattern to match (* wildcards expanded)</param>
        /// <returns>Returns all found files, or an empty list if none found</returns>
        IEnumerable<string> FilesInPath(string path, string searchTerm);

        /// <summary>
        /// Get all files in isolated storeage matching a pattern (* wildcards expanded).
        /// </summary>
        /// <param name="searchTerm">Pattern to match (* wildcards expanded)</param>
        /// <returns>Returns all found files, or an empty list if none found</returns>
        IEnumerable<string> FilesMatching(string searchTerm);

        /// <summary>
        /// Move an isolated storage file to a new location
        /// </summary>
        /// <param name="filenameFrom">Origin path</param>
        /// <param name="fileNameTo">Destination path</param>
        void Move(string filenameFrom, string fileNameTo);

        /// <summary>
        /// Removes any stale data from folder, removes files older than given age
        /// and down to a max number of deletions also specified.
        /// </summary>
        /// <param name="folder">Folder to delete from</param>
        /// <param name="pattern">Pattern to match (* wildcards expanded)</param>
        /// <param name="maxAge">Maximum age for images (using file created time)</param>
        /// <param name="maxDeletes">Maximum number of deletions</param>
        void PurgeStaleFiles(string folder, string pattern, System.TimeSpan maxAge, int maxDeletes = -1);

        /// <summary>
        /// serialise the supplied instance of an object to the given file
        /// </summary>
        /// <typeparam name="T">the type of object to serialise</typeparam>
        /// <param name="fileName">the full file path to serialise to</param>
        /// <param name="obj">the object to serialise</param>
        void Serialise<T>(string fileName, T obj) where T : class;

        /// <summary>
        /// Writes the passed JToken to the local isolated storage.
        /// </summary>
        /// <param name="fileName">fileName for isolated storage.</param>
        /// <param name="token">the json instance to be serialised.</param>
        void WriteJToken(string fileName, JToken token);

        /// <summary>
        /// Reads a json token from the local isolated storage.
        /// </summary>
        /// <param name="filename">The file name containing the json representation.</param>
        /// <returns>the json instance</returns>
        JToken ReadJToken(string filename);
    }
}

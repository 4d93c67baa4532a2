namespace Nokia.Utilities.Serialisation
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.IO;
    using System.IO.IsolatedStorage;
    using System.Linq;
    using System.Threading.Tasks;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using Nokia.Utilities.Cryptography;
    using Nokia.Utilities.Logging;
    using Nokia.Utilities.Network;
    using Nokia.Utilities.Serialisation;
    using Nokia.Utilities.Threading;
    using Polenter.Serialization;
    using Polenter.Serialization.Advanced;
    using Polenter.Serialization.Serializing;

    /// <summary>
    ///     Provides methods for serialising and deserialising data from Isolated Storage.
    /// </summary>
    [CoverageExclude]
    public sealed class Serialiser : ISerialiser
    {
        #region Constants and Fields

        /// <summary>
        /// Folder that the platform shares with the system for media; created by
        /// EnsureSharedMediaFolderExists.
        /// </summary>
        public const string SharedMediaPath = "/Shared/Media";
        /// <summary>
        /// Folder the platform reads live tile images from; created by
        /// EnsureSharedShellFolderExists.
        /// </summary>
        public const string ShellContentPath = "/Shared/ShellContent";
        /// <summary>
        /// Type names longer than this are hashed before being used as a lock name, so the lock key
        /// stays bounded in length.
        /// </summary>
        private const int MaxLockNameLength = 245;
        /// <summary>
        /// One store is shared by every instance and thread; all coordination between them goes
        /// through SerialiserContext path locks, not through this object.
        /// </summary>
        private static readonly IsolatedStorageFile Store = IsolatedStorageFile.GetUserStoreForApplication();

        #endregion

        #region Public Properties

        public long AvailableFreeSpace
        {
            get { return Store.AvailableFreeSpace; }
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        ///     Use to edit a file directly.
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="filePath"></param>
        public void ApplyToFileStream(Action<Stream> stream, string filePath)
        {
            // The caller's delegate runs while the write lock is held, so it must not reopen the
            // same path through this class. FileMode.Create truncates any existing content before
            // the delegate writes.
            using (SerialiserContext.OpenForWrite(filePath))
            {
                using (var fsobj = Store.OpenFile(filePath, FileMode.Create, FileAccess.Write))
                {
                    stream(fsobj);
                }
            }
        }

        public void CopyTo(Stream stream, string fileName)
        {
            CopyTo(stream, fileName, false);
        }

        public void CopyTo(Stream stream, string fileName, bool append)
        {
            // An empty stream is rejected rather than writing a zero-length file. Reading Length
            // also means the stream must support seeking.
            if (stream == null || stream.Length == 0)
                throw new ArgumentException("stream");

            if (string.IsNullOrEmpty(fileName))
                throw new ArgumentException("fileName");

            using (SerialiserContext.OpenForWrite(fileName))
            {
                if (append)
                {
                    // Append adds to the end of an existing file and creates the file when it is
                    // absent; Create below replaces the whole file.
                    using (var isfs = Store.OpenFile(fileName, FileMode.Append))
                    {
                        stream.CopyTo(isfs);
                    }
                }
                else
                {
                    using (var isfs = Store.OpenFile(fileName, FileMode.Create, FileAccess.Write))
                    {
                        stream.CopyTo(isfs);
                    }
                }
            }
        }

        /// <summary>
        /// Buffers the whole body in memory first so that a truncated download never overwrites the
        /// target file. Returns false, leaving the file untouched, when the byte count differs from
        /// ContentLength. An unknown length (-1) therefore never saves.
        /// </summary>
        public bool CopyWebResponseToFile(IHttpWebResponse response, string isolatedStoragePath)
        {
            var success = false;

            using (var ms = new MemoryStream())
            {
                using (var fs = response.GetResponseStream())
                {
                    fs.CopyTo(ms);

                    if (ms.Length == response.ContentLength)
                    {
                        // The buffer was just filled, so its position sits at the end; it is
                        // rewound or CopyTo would write nothing.
                        ms.Seek(0, SeekOrigin.Begin);

                        CopyTo(ms, isolatedStoragePath);

                        success = true;
                    }
                }
            }

            return success;
        }

        /// <summary>
        /// Returns null when the file is missing or reading fails. The caller owns and must dispose
        /// the returned stream. The whole file is copied into memory so the read lock can be
        /// released before the caller uses the data.
        /// </summary>
        public MemoryStream CreateMemoryStream(string filename)
        {
            MemoryStream ms = null;

            using (var filestream = SerialiserContext.OpenForRead(filename))
            {
                try
                {
                    if (Store.FileExists(filename))
                    {
                        using (var isfs = Store.OpenFile(filename, FileMode.Open, FileAccess.Read, FileShare.Read))
                        {
                            ms = new MemoryStream();
                            isfs.CopyTo(ms);
                            ms.Seek(0, SeekOrigin.Begin);
                        }
                    }
                }

                catch (Exception)
                {
                    // A partly filled buffer is discarded so the caller never sees truncated
                    // content, only null.
                    if (ms != null)
                    {
                        ms.Dispose();
                        ms = null;
                    }
                }
            }

            return ms;
        }

        /// <summary>
        ///     Deserialise an object.
        /// </summary>
        /// <param name="fileName">The File Name.</param>
        /// <typeparam name="T">The type of the object that we are deserialising.</typeparam>
        /// <returns>The type requested.</returns>
        public T Deserialize<T>(string fileName) where T : class
        {
            // lock the type here, the properties provider will lock the serialised object using a separate mechanism so
            // we don't need to do that here. The extra locking type here is just to ensure that there's only one
            // thread trying to initalise the serialiser's understanding of a type. 
            using (new WriteLock(GetTypeLockName(typeof(T).FullName)))
            {
                // Warms SharpSerializer's property cache for T under a per-type lock, before any
                // file lock is taken.
                new PropertyProvider().GetProperties(TypeInfo.GetTypeInfo(typeof(T)));
            }

            using (SerialiserContext.OpenForRead(fileName))
            {
                // Any failure, including a missing file or corrupt data, yields null rather than
                // an exception. A stored object of another type also gives null because of the
                // 'as' cast.
                try
                {
                    using (var isfs = Store.OpenFile(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        return Deserialize<T>(isfs);
                    }
                }
                catch (Exception)
                {
                    // ignore, return a default of the type we wanted to deserialise.
                    return default(T);
                }
            }
        }

        /// <summary>
        ///     Deletes the persisted data for an object.
        /// </summary>
        /// <param name="fileName">The File Name.</param>
        public void Destroy(string fileName)
        {
            using (SerialiserContext.OpenForWrite(fileName))
            {
                if (Store.FileExists(fileName))
                {
                    Store.DeleteFile(fileName);
                }
            }
        }

        /// <summary>
        /// Deletes every match and keeps going past failures. Only the last exception is rethrown,
        /// after all deletions have been attempted. The pattern string itself is the lock path.
        /// </summary>
        public void DestroyAll(string filePattern)
        {
            using (SerialiserContext.OpenForWrite(filePattern))
            {
                Exception exception = null;

                foreach (var file in FilesMatchingCore(Store, filePattern))
                {
                    try
                    {
                        Store.DeleteFile(file);
                    }
                    catch (Exception e)
                    {
                        exception = e;
                    }
                }

                if (exception != null)
                {
                    throw exception;
                }
            }
        }

        public void DestroyFolder(string folder)
        {
            using (SerialiserContext.OpenForWrite(folder))
            {
                if (!Store.DirectoryExists(folder))
                    return;

                // Only files are removed, not subfolders. If a subfolder exists, DeleteDirectory
                // below fails because the folder is not empty.
                var files = FilesInPathCore(Store, folder, "*.*");

                foreach (var file in files)
                {
                    try
                    {
                        // Destroy takes its own locks on each child path while this folder's write
                        // lock is still held. Per-file failures are swallowed; if a file remains,
                        // the final DeleteDirectory will throw.
                        Destroy(file);
                    }
                    catch
                    {
                    }
                }

                Store.DeleteDirectory(folder);
            }
        }

        public void EnsureFolderExists(string folderName)
        {
            using (SerialiserContext.OpenForWrite(folderName))
            {
                // CreateDirectory does nothing if the folder already exists, so repeated calls are
                // harmless.
                Store.CreateDirectory(folderName);
            }
        }

        public void EnsureFolderExistsForFilePath(string fileName)
        {
            // For "a/b/c.dat" this gives "a/b". A bare file name gives an empty string, and no
            // folder is created.
            var folderPath = GetFolderPathForFilename(fileName);
            if (!string.IsNullOrEmpty(folderPath))
            {
                EnsureFolderExists(folderPath);
            }
        }

        public void EnsureSharedMediaFolderExists()
        {
            EnsureFolderExists(SharedMediaPath);
        }

        public void EnsureSharedShellFolderExists()
        {
            EnsureFolderExists(ShellContentPath);
        }

        /// <summary>
        ///     Retrieves whether a given file exists.
        /// </summary>
        /// <param name="fileName">The Name of the file to evaluate.</param>
        /// <returns>whether the file exists.</returns>
        /// <exception cref="PathTooLongException">
        ///     The specified path name, file name, or both exceed the system-define maximum
        ///     length.
        ///     For example, on Windows-based platforms, paths must be less than 248 characters and file names must be less than
        ///     260 characters.
        /// </exception>
        public bool Exists(string fileName)
        {
            try
            {
                using (SerialiserContext.OpenForRead(fileName))
                {
                    return Store.FileExists(fileName);
                }
            }
            catch (PathTooLongException)
            {
                Logger.Error(this, "PathTooLongException: {0}", fileName);
                throw;
            }
        }

        public async Task<bool> ExistsAsync(string fileName)
        {
            // Only moves the check onto a pool thread; the same locking and exceptions apply.
            return await Task.Run(() => Exists(fileName));
        }

        /// <summary>
        ///   This has been introduced as a more efficient way of moving to a new file.  From tests, we've seen that there are some significant
        ///   performance gains associated with this move rather than using Copy and Delete.
        /// </summary>
        /// <param name="filenameFrom">The filename to move from</param>
        /// <param name="filenameTo">The filename to move to</param>
        public void FastMove(string filenameFrom, string filenameTo)
        {
            // The destination folder is created before the locks are taken, because
            // EnsureFolderExists takes its own write lock.
            EnsureFolderExistsForFilePath(filenameTo);

            // make sure this is synchronized
            using (SerialiserContext.OpenForCopy(filenameFrom, filenameTo))
            {
                Store.MoveFile(filenameFrom, filenameTo);
            }
        }

        public IEnumerable<string> FilesInPath(string path, string searchTerm)
        {
            path = EnsurePathEndsWithASearator(path);

            string[] files;
            using (SerialiserContext.OpenForRead(path))
            {
                // A missing folder yields an empty sequence instead of throwing. The lookup
                // happens eagerly under the lock; only the path prefixing is deferred.
                files = Store.DirectoryExists(path)
                    ? Store.GetFileNames(path + searchTerm)
                    : new string[0];
            }

            foreach (var file in files)
            {
                yield return path + file;
            }
        }

        /// <summary>
        /// The names are fetched while the lock is held, so enumerating the result later does not
        /// touch the store.
        /// </summary>
        public IEnumerable<string> FilesMatching(string searchTerm)
        {
            IEnumerable<string> enumerable;
            using (SerialiserContext.OpenForRead(searchTerm))
            {
                enumerable = FilesMatchingCore(Store, searchTerm);
            }

            return enumerable;
        }

        /// <summary>
        ///   Moves a file by copying it to the new location and deleting the original.
        /// </summary>
        /// <param name="filenameFrom">The filename to move from</param>
        /// <param name="filenameTo">The filename to move to</param>
        public void Move(string filenameFrom, string filenameTo)
        {
            EnsureFolderExistsForFilePath(filenameTo);

            // make sure this is synchronized
            using (SerialiserContext.OpenForCopy(filenameFrom, filenameTo))
            {
                // The destination is overwritten. If the delete fails, the file is left in both
                // places.
                Store.CopyFile(filenameFrom, filenameTo, true);
                Store.DeleteFile(filenameFrom);
            }
        }

        /// <summary>
        ///     Deletes files in a given folder matching a certain pattern
        ///     that are older than a given age.  The function has an (optional)
        ///     maximum number of files that will be deleted.  Set to -1 to delete all.
        /// </summary>
        /// <param name="folder">The folder that contains the files</param>
        /// <param name="pattern">The search pattern, e.g. *.jpg</param>
        /// <param name="maxAge">The oldest file that should be retained</param>
        /// <param name="maxDeletes">The maximum number of files that should be deleted</param>
        public void PurgeStaleFiles(string folder, string pattern, TimeSpan maxAge, [DefaultValue(-1)] int maxDeletes)
        {
            // The trailing separator is required because file names are appended to this folder
            // without one.
            folder = EnsurePathEndsWithASearator(folder);
            var deleted = 0;
            using (SerialiserContext.OpenForWrite(folder))
            {
                var fileNames = Store.GetFileNames(Path.Combine(folder, pattern));
                foreach (var fileName in fileNames)
                {
                    var fullPath = folder + fileName;
                    var lastAccessTime = Store.GetLastAccessTime(fullPath);
                    // Age is measured from last access, not creation. A maxDeletes of 0 still
                    // deletes one file, because the count is checked only after a deletion.
                    if (lastAccessTime.UtcDateTime < DateTime.UtcNow - maxAge)
                    {
                        // we're deleting the file not because is has been touched recently but because it is old
                        Store.DeleteFile(fullPath);
                        // A negative maxDeletes other than -1 also means no limit is applied.
                        if (maxDeletes > -1 && ++deleted >= maxDeletes)
                            break;
                    }
                }
            }
        }

        public JToken ReadJToken(string fileName)
        {
            var failedToDeserialise = false;

            using (SerialiserContext.OpenForRead(fileName))
            {
                try
                {
                    using (var isfs = Store.OpenFile(fileName, FileMode.Open, FileAccess.Read))
                    {
                        using (var sr = new StreamReader(isfs))
                        {
                            using (var jsonReader = new JsonTextReader(sr))
                            {
                                return JToken.ReadFrom(jsonReader);
                            }
                        }
                    }
                }
                catch (JsonReaderException)
                {
                    // Falls back to reading the file as a SharpSerializer-stored string. This
                    // happens outside the first read lock, because Deserialize takes its own.
                    failedToDeserialise = true;
                }
                catch (IsolatedStorageException)
                {
                    // A missing file gives null; any other storage error is rethrown.
                    if (!Store.FileExists(fileName))
                    {
                        return null;
                    }
                    throw;
                }
            }

            if (failedToDeserialise)
            {
                // We've failed on previous occasions to flush applications settings to disk using the mechanism below using JToken - instead use a plain old
                // .net string serialisation which is much more reliable.
                var json = this.Deserialize<string>(fileName);
                if (json != null)
                {
                    try
                    {
                        return JToken.Parse(json);
                    }
                    catch (Exception)
                    {
                        return null;
                    }
                }
            }

            return null;
        }

        [Obsolete("This is slower than using JSON to serialise, so should be avoided in the future.")]
        public void Serialise<T>(string fileName, T obj) where T : class
        {
            if (obj == null)
                throw new ArgumentNullException("obj");

            using (SerialiserContext.OpenForWrite(fileName))
            {
                // The per-type lock is also taken by Deserialize<T>, so serialising and preparing
                // the same type never overlap.
                using (new WriteLock(GetTypeLockName(typeof(T).FullName)))
                {
                    using (var fsobj = Store.OpenFile(fileName, FileMode.Create, FileAccess.Write))
                    {
                        Serialise(fsobj, obj);
                    }
                }
            }
        }

        public void WriteJToken(string fileName, JToken token)
        {
            using (SerialiserContext.OpenForWrite(fileName))
            {
                using (var fsobj = Store.OpenFile(fileName, FileMode.Create, FileAccess.Write))
                {
                    using (var sw = new StreamWriter(fsobj))
                    {
                        using (var writer = new JsonTextWriter(sw))
                        {
                            // Compact output with no indentation; ReadJToken accepts either form.
                            writer.Formatting = Newtonsoft.Json.Formatting.None;
                            token.WriteTo(writer);
                        }
                    }
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Only compiled into DEBUG builds; callers disappear from release builds entirely.
        /// </summary>
        [Conditional("DEBUG")]
        private static void CheckfileName(string fileName, bool folderCheck)
        {
            if (folderCheck)
            {
                var folderPath = GetFolderPathForFilename(fileName);
                if (!string.IsNullOrEmpty(folderPath))
                {
                    using (SerialiserContext.OpenForRead(fileName))
                    {
                        if (!Store.DirectoryExists(folderPath))
                        {
                            var message = string.Format("Caller has not ensured that the folder exists: '{0}'", folderPath);
                            throw new ArgumentException(message, "fileName");
                        }
                    }
                }
            }

            if (string.IsNullOrEmpty(fileName) || -1 != fileName.IndexOfAny(Path.GetInvalidPathChars()))
            {
                throw new ArgumentException(string.Format("A valid fileName must be specified (values supplied: {0})", fileName), "fileName");
            }
        }

        /// <summary>
        ///     Deserialise an object serialized by Serialise.
        /// </summary>
        /// <param name="streamObject">The Stream.</param>
        /// <typeparam name="T">The Type to deserialse.</typeparam>
        /// <returns>The Deserialised object.</returns>
        private static T Deserialize<T>(Stream streamObject) where T : class
        {
            if (streamObject == null)
                throw new ArgumentNullException("streamObject");

            // The binary Burst mode must match the mode used in Serialise, or the stored data will
            // not read back.
            var serializer = new SharpSerializer(new SharpSerializerBinarySettings(BinarySerializationMode.Burst));
            return serializer.Deserialize(streamObject) as T;
        }

        private static string EnsurePathEndsWithASearator(string path)
        {
            // Only '/' is checked, so a path ending in '\\' still gets '/' appended.
            if (!path.EndsWith(Path.AltDirectorySeparatorChar.ToString(CultureInfo.InvariantCulture)))
            {
                path = path + Path.AltDirectorySeparatorChar;
            }
            return path;
        }

        private static IEnumerable<string> FilesInPathCore(IsolatedStorageFile store, string path, string searchTerm)
        {
            string[] files;
            path = EnsurePathEndsWithASearator(path);
            files = store.GetFileNames(path + searchTerm);

            foreach (var file in files)
            {
                yield return path + file;
            }
        }

        private static IEnumerable<string> FilesMatchingCore(IsolatedStorageFile store, string searchTerm)
        {
            var path = string.Empty;
            var index = searchTerm.LastIndexOf(Path.AltDirectorySeparatorChar);

            if (index != -1)
            {
                path = searchTerm.Substring(0, index + 1);
            }

            var files = store.GetFileNames(searchTerm);
            for (int i = 0; i < files.Length; i++)
            {
                files[i] = path + files[i];
            }

            return files;
        }

        private static string GetFolderPathForFilename(string fileName)
        {
            var path = string.Empty;
            // Either separator counts here, unlike the helpers that only look for '/'.
            int index = Math.Max(fileName.LastIndexOf(Path.DirectorySeparatorChar), fileName.LastIndexOf(Path.AltDirectorySeparatorChar));

            if (index != -1)
            {
                path = fileName.Substring(0, index);
            }
            return path;
        }

        /// <summary>
        ///     Serialises an object.
        /// </summary>
        /// <param name="streamObject">
        ///     The output stream
        /// </param>
        /// <param name="obj">
        ///     The object to serialise
        /// </param>
        /// <typeparam name="T">
        ///     The type of input objevt to serialise
        /// </typeparam>
        /// <exception cref="ArgumentNullException">
        ///     Thrown if either <paramref name="obj" /> or <paramref name="streamObject" /> are null.
        /// </exception>
        private static void Serialise<T>(Stream streamObject, T obj) where T : class
        {
            if (obj == null)
                throw new ArgumentNullException("obj");

            if (streamObject == null)
                throw new ArgumentNullException("streamObject");

            var serializer = new SharpSerializer(new SharpSerializerBinarySettings(BinarySerializationMode.Burst));
            serializer.Serialize(obj, streamObject);
        }

        private static string GetTypeLockName(string typeName)
        {
            if (typeName.Length <= MaxLockNameLength)
            {
                return typeName;
            }

            // Hashing keeps long names within MaxLockNameLength. Distinct types therefore share a
            // lock only if their hashes collide.
            return Md5.GetMd5String(typeName);
        }

        #endregion
    }
}

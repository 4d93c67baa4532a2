// Stand-in for Windows.Storage.StorageFile (Windows Runtime): a file on this machine's disk.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Storage.FileProperties;
using Windows.Storage.Streams;

namespace Windows.Storage
{
    public sealed class StorageFile : IStorageFile
    {
        private static readonly Dictionary<string, string> ContentTypes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { ".jpg", "image/jpeg" }, { ".jpeg", "image/jpeg" }, { ".png", "image/png" }, { ".gif", "image/gif" },
            { ".bmp", "image/bmp" }, { ".mp3", "audio/mpeg" }, { ".wma", "audio/x-ms-wma" }, { ".m4a", "audio/mp4" },
            { ".aac", "audio/aac" }, { ".wav", "audio/wav" }, { ".mp4", "video/mp4" }, { ".xml", "text/xml" },
            { ".txt", "text/plain" }, { ".htm", "text/html" }, { ".html", "text/html" }, { ".json", "application/json" },
        };

        internal StorageFile(string path)
        {
            this.Path = path;
        }

        public string Name
        {
            get { return global::System.IO.Path.GetFileName(this.Path); }
        }

        public string DisplayName
        {
            get { return global::System.IO.Path.GetFileNameWithoutExtension(this.Path); }
        }

        public string Path { get; private set; }

        public string FileType
        {
            get { return global::System.IO.Path.GetExtension(this.Path); }
        }

        public string ContentType
        {
            get
            {
                string type;
                return ContentTypes.TryGetValue(this.FileType, out type) ? type : "application/octet-stream";
            }
        }

        public FileAttributes Attributes
        {
            get { return (File.GetAttributes(this.Path) & global::System.IO.FileAttributes.ReadOnly) != 0 ? FileAttributes.ReadOnly : FileAttributes.Archive; }
        }

        public DateTimeOffset DateCreated
        {
            get { return new DateTimeOffset(File.GetCreationTime(this.Path)); }
        }

        public static IAsyncOperation<StorageFile> GetFileFromPathAsync(string path)
        {
            return AsyncInfo.Run(token => Task.Run(() => Existing(StoragePaths.Absolute(path))));
        }

        public static IAsyncOperation<StorageFile> GetFileFromApplicationUriAsync(Uri uri)
        {
            return AsyncInfo.Run(token => Task.Run(() => Existing(StoragePaths.FromAppUri(uri))));
        }

        /// <summary>The path on this machine of any storage file.</summary>
        internal static string PathOf(IStorageFile file)
        {
            if (file == null)
            {
                throw new ArgumentNullException("file");
            }

            return file.Path;
        }

        private static StorageFile Existing(string path)
        {
            if (!File.Exists(path))
            {
                throw new FileNotFoundException("The system cannot find the file specified.", path);
            }

            return new StorageFile(path);
        }

        public IAsyncOperation<IRandomAccessStream> OpenAsync(FileAccessMode accessMode)
        {
            return AsyncInfo.Run(token => Task.Run(() => (IRandomAccessStream)this.Open(accessMode)));
        }

        public IAsyncOperation<IRandomAccessStreamWithContentType> OpenReadAsync()
        {
            return AsyncInfo.Run(token => Task.Run(() => (IRandomAccessStreamWithContentType)this.Open(FileAccessMode.Read)));
        }

        public IAsyncOperation<IInputStream> OpenSequentialReadAsync()
        {
            return AsyncInfo.Run(token => Task.Run(() => (IInputStream)this.Open(FileAccessMode.Read)));
        }

        public IAsyncOperation<StorageStreamTransaction> OpenTransactedWriteAsync()
        {
            return AsyncInfo.Run(token => Task.Run(() => new StorageStreamTransaction(this.Path)));
        }

        public IAsyncOperation<StorageFile> CopyAsync(IStorageFolder destinationFolder)
        {
            return this.CopyAsync(destinationFolder, this.Name, NameCollisionOption.FailIfExists);
        }

        public IAsyncOperation<StorageFile> CopyAsync(IStorageFolder destinationFolder, string desiredNewName)
        {
            return this.CopyAsync(destinationFolder, desiredNewName, NameCollisionOption.FailIfExists);
        }

        public IAsyncOperation<StorageFile> CopyAsync(IStorageFolder destinationFolder, string desiredNewName, NameCollisionOption option)
        {
            return AsyncInfo.Run(token => Task.Run(() =>
            {
                string target = Target(destinationFolder, desiredNewName, option);
                File.Copy(this.Path, target, true);
                return new StorageFile(target);
            }));
        }

        public IAsyncAction CopyAndReplaceAsync(IStorageFile fileToReplace)
        {
            return AsyncInfo.Run(token => Task.Run(() => File.Copy(this.Path, PathOf(fileToReplace), true)));
        }

        public IAsyncAction MoveAsync(IStorageFolder destinationFolder)
        {
            return this.MoveAsync(destinationFolder, this.Name, NameCollisionOption.FailIfExists);
        }

        public IAsyncAction MoveAsync(IStorageFolder destinationFolder, string desiredNewName)
        {
            return this.MoveAsync(destinationFolder, desiredNewName, NameCollisionOption.FailIfExists);
        }

        public IAsyncAction MoveAsync(IStorageFolder destinationFolder, string desiredNewName, NameCollisionOption option)
        {
            return AsyncInfo.Run(token => Task.Run(() =>
            {
                string target = Target(destinationFolder, desiredNewName, option);
                File.Move(this.Path, target, true);
                this.Path = target;
            }));
        }

        public IAsyncAction MoveAndReplaceAsync(IStorageFile fileToReplace)
        {
            return AsyncInfo.Run(token => Task.Run(() =>
            {
                string target = PathOf(fileToReplace);
                File.Move(this.Path, target, true);
                this.Path = target;
            }));
        }

        public IAsyncAction RenameAsync(string desiredName)
        {
            return this.RenameAsync(desiredName, NameCollisionOption.FailIfExists);
        }

        public IAsyncAction RenameAsync(string desiredName, NameCollisionOption option)
        {
            return AsyncInfo.Run(token => Task.Run(() =>
            {
                string target = Target(new StorageFolder(global::System.IO.Path.GetDirectoryName(this.Path)), desiredName, option);
                File.Move(this.Path, target, true);
                this.Path = target;
            }));
        }

        public IAsyncAction DeleteAsync()
        {
            return this.DeleteAsync(StorageDeleteOption.Default);
        }

        public IAsyncAction DeleteAsync(StorageDeleteOption option)
        {
            return AsyncInfo.Run(token => Task.Run(() =>
            {
                if (!File.Exists(this.Path))
                {
                    throw new FileNotFoundException("The system cannot find the file specified.", this.Path);
                }

                File.Delete(this.Path);
            }));
        }

        public IAsyncOperation<BasicProperties> GetBasicPropertiesAsync()
        {
            return AsyncInfo.Run(token => Task.Run(() =>
            {
                var info = new FileInfo(this.Path);
                return new BasicProperties((ulong)info.Length, new DateTimeOffset(info.LastWriteTime), new DateTimeOffset(info.CreationTime));
            }));
        }

        public IAsyncOperation<StorageFolder> GetParentAsync()
        {
            return AsyncInfo.Run(token => Task.FromResult(new StorageFolder(global::System.IO.Path.GetDirectoryName(this.Path))));
        }

        /// <summary>
        /// A picture file is its own thumbnail; another file's is the album picture beside it
        /// (folder.jpg, cover.jpg, albumart.jpg...), else an icon (Type Icon, empty).
        /// </summary>
        public IAsyncOperation<StorageItemThumbnail> GetThumbnailAsync(ThumbnailMode mode, uint requestedSize, ThumbnailOptions options)
        {
            return AsyncInfo.Run(token => Task.Run(() =>
            {
                if (this.ContentType.StartsWith("image/", StringComparison.Ordinal))
                {
                    return new StorageItemThumbnail(this.Path, ThumbnailType.Image, this.ContentType);
                }

                string folder = global::System.IO.Path.GetDirectoryName(this.Path);
                foreach (var name in new[] { "folder.jpg", "cover.jpg", "albumart.jpg", "front.jpg", "folder.png", "cover.png" })
                {
                    string picture = Directory.GetFiles(folder).FirstOrDefault(p => string.Equals(global::System.IO.Path.GetFileName(p), name, StringComparison.OrdinalIgnoreCase));
                    if (picture != null)
                    {
                        return new StorageItemThumbnail(picture, ThumbnailType.Image, new StorageFile(picture).ContentType);
                    }
                }

                return new StorageItemThumbnail(null, ThumbnailType.Icon, "image/png");
            }));
        }

        public bool IsOfType(StorageItemTypes type)
        {
            return type == StorageItemTypes.File;
        }

        private NetStreamAdapter Open(FileAccessMode accessMode)
        {
            var stream = accessMode == FileAccessMode.Read
                ? new FileStream(this.Path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete)
                : new FileStream(this.Path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite | FileShare.Delete);
            return new NetStreamAdapter(stream, true, this.ContentType);
        }

        private string Target(IStorageFolder folder, string name, NameCollisionOption option)
        {
            string target = StorageFolder.Resolve(folder, name);
            if (File.Exists(target) || Directory.Exists(target))
            {
                if (string.Equals(target, this.Path, StringComparison.Ordinal) || (option == NameCollisionOption.ReplaceExisting && File.Exists(target)))
                {
                    return target;
                }

                if (option == NameCollisionOption.GenerateUniqueName)
                {
                    string parent = global::System.IO.Path.GetDirectoryName(target);
                    return global::System.IO.Path.Combine(parent, StoragePaths.UniqueName(parent, global::System.IO.Path.GetFileName(target)));
                }

                throw StoragePaths.Exists(target);
            }

            return target;
        }
    }
}

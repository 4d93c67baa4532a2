// Stand-in for Windows.Storage.StorageFolder (Windows Runtime): a folder on this machine's disk.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Storage.FileProperties;
using Windows.Storage.Search;

namespace Windows.Storage
{
    public sealed class StorageFolder : IStorageFolder
    {
        internal StorageFolder(string path)
        {
            this.Path = path;
        }

        public string Name
        {
            get { return global::System.IO.Path.GetFileName(this.Path.TrimEnd(global::System.IO.Path.DirectorySeparatorChar)); }
        }

        public string DisplayName
        {
            get { return this.Name; }
        }

        public string Path { get; private set; }

        public FileAttributes Attributes
        {
            get { return FileAttributes.Directory; }
        }

        public DateTimeOffset DateCreated
        {
            get { return new DateTimeOffset(Directory.GetCreationTime(this.Path)); }
        }

        public static IAsyncOperation<StorageFolder> GetFolderFromPathAsync(string path)
        {
            return AsyncInfo.Run(token => Task.Run(() =>
            {
                string full = StoragePaths.Absolute(path);
                if (!Directory.Exists(full))
                {
                    throw new FileNotFoundException("The folder does not exist.", path);
                }

                return new StorageFolder(full);
            }));
        }

        /// <summary>The folder at the path, created if missing.</summary>
        internal static StorageFolder Ensure(string path)
        {
            Directory.CreateDirectory(path);
            return new StorageFolder(path);
        }

        /// <summary>The path of a name inside a folder.</summary>
        internal static string Resolve(IStorageFolder folder, string name)
        {
            return global::System.IO.Path.Combine(folder.Path, StoragePaths.Relative(name));
        }

        public IAsyncOperation<StorageFile> CreateFileAsync(string desiredName)
        {
            return this.CreateFileAsync(desiredName, CreationCollisionOption.FailIfExists);
        }

        public IAsyncOperation<StorageFile> CreateFileAsync(string desiredName, CreationCollisionOption options)
        {
            return AsyncInfo.Run(token => Task.Run(() =>
            {
                string path = Resolve(this, desiredName);
                if (Directory.Exists(path) || File.Exists(path))
                {
                    switch (options)
                    {
                        case CreationCollisionOption.OpenIfExists:
                            if (File.Exists(path))
                            {
                                return new StorageFile(path);
                            }

                            throw StoragePaths.Exists(path);
                        case CreationCollisionOption.ReplaceExisting:
                            if (Directory.Exists(path))
                            {
                                throw StoragePaths.Exists(path);
                            }

                            break;
                        case CreationCollisionOption.GenerateUniqueName:
                            path = global::System.IO.Path.Combine(global::System.IO.Path.GetDirectoryName(path), StoragePaths.UniqueName(global::System.IO.Path.GetDirectoryName(path), global::System.IO.Path.GetFileName(path)));
                            break;
                        default:
                            throw StoragePaths.Exists(path);
                    }
                }

                string parent = global::System.IO.Path.GetDirectoryName(path);
                if (!Directory.Exists(parent))
                {
                    throw new FileNotFoundException("The folder does not exist.", parent);
                }

                using (new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.ReadWrite | FileShare.Delete))
                {
                }

                return new StorageFile(path);
            }));
        }

        public IAsyncOperation<StorageFolder> CreateFolderAsync(string desiredName)
        {
            return this.CreateFolderAsync(desiredName, CreationCollisionOption.FailIfExists);
        }

        public IAsyncOperation<StorageFolder> CreateFolderAsync(string desiredName, CreationCollisionOption options)
        {
            return AsyncInfo.Run(token => Task.Run(() =>
            {
                string path = Resolve(this, desiredName);
                if (Directory.Exists(path) || File.Exists(path))
                {
                    switch (options)
                    {
                        case CreationCollisionOption.OpenIfExists:
                            if (Directory.Exists(path))
                            {
                                return new StorageFolder(path);
                            }

                            throw StoragePaths.Exists(path);
                        case CreationCollisionOption.ReplaceExisting:
                            if (Directory.Exists(path))
                            {
                                Directory.Delete(path, true);
                            }
                            else
                            {
                                throw StoragePaths.Exists(path);
                            }

                            break;
                        case CreationCollisionOption.GenerateUniqueName:
                            path = global::System.IO.Path.Combine(global::System.IO.Path.GetDirectoryName(path), StoragePaths.UniqueName(global::System.IO.Path.GetDirectoryName(path), global::System.IO.Path.GetFileName(path)));
                            break;
                        default:
                            throw StoragePaths.Exists(path);
                    }
                }

                // Nested names ("a\b") create every missing folder on the way, as the Windows Runtime does.
                Directory.CreateDirectory(path);
                return new StorageFolder(path);
            }));
        }

        public IAsyncOperation<StorageFile> GetFileAsync(string name)
        {
            return AsyncInfo.Run(token => Task.Run(() =>
            {
                string path = Resolve(this, name);
                if (!File.Exists(path))
                {
                    throw new FileNotFoundException("The system cannot find the file specified.", path);
                }

                return new StorageFile(path);
            }));
        }

        public IAsyncOperation<StorageFolder> GetFolderAsync(string name)
        {
            return AsyncInfo.Run(token => Task.Run(() =>
            {
                string path = Resolve(this, name);
                if (!Directory.Exists(path))
                {
                    throw new FileNotFoundException("The system cannot find the file specified.", path);
                }

                return new StorageFolder(path);
            }));
        }

        public IAsyncOperation<IStorageItem> GetItemAsync(string name)
        {
            return AsyncInfo.Run(token => Task.Run(() =>
            {
                var item = this.Find(name);
                if (item == null)
                {
                    throw new FileNotFoundException("The system cannot find the file specified.", Resolve(this, name));
                }

                return item;
            }));
        }

        public IAsyncOperation<IStorageItem> TryGetItemAsync(string name)
        {
            return AsyncInfo.Run(token => Task.Run(() => this.Find(name)));
        }

        public IAsyncOperation<IReadOnlyList<StorageFile>> GetFilesAsync()
        {
            return AsyncInfo.Run(token => Task.Run(() => (IReadOnlyList<StorageFile>)this.Files(SearchOption.TopDirectoryOnly)));
        }

        public IAsyncOperation<IReadOnlyList<StorageFile>> GetFilesAsync(CommonFileQuery query)
        {
            var option = query == CommonFileQuery.DefaultQuery ? SearchOption.TopDirectoryOnly : SearchOption.AllDirectories;
            return AsyncInfo.Run(token => Task.Run(() => (IReadOnlyList<StorageFile>)this.Files(option)));
        }

        public IAsyncOperation<IReadOnlyList<StorageFolder>> GetFoldersAsync()
        {
            return AsyncInfo.Run(token => Task.Run(() => (IReadOnlyList<StorageFolder>)Directory.GetDirectories(this.Path).OrderBy(p => p, StringComparer.OrdinalIgnoreCase).Select(p => new StorageFolder(p)).ToList()));
        }

        public IAsyncOperation<IReadOnlyList<IStorageItem>> GetItemsAsync()
        {
            return AsyncInfo.Run(token => Task.Run(() =>
            {
                var items = new List<IStorageItem>();
                items.AddRange(Directory.GetDirectories(this.Path).OrderBy(p => p, StringComparer.OrdinalIgnoreCase).Select(p => new StorageFolder(p)));
                items.AddRange(this.Files(SearchOption.TopDirectoryOnly));
                return (IReadOnlyList<IStorageItem>)items;
            }));
        }

        public StorageFileQueryResult CreateFileQueryWithOptions(QueryOptions queryOptions)
        {
            return new StorageFileQueryResult(this, queryOptions);
        }

        public IAsyncAction RenameAsync(string desiredName)
        {
            return this.RenameAsync(desiredName, NameCollisionOption.FailIfExists);
        }

        public IAsyncAction RenameAsync(string desiredName, NameCollisionOption option)
        {
            return AsyncInfo.Run(token => Task.Run(() =>
            {
                string parent = global::System.IO.Path.GetDirectoryName(this.Path);
                string target = global::System.IO.Path.Combine(parent, StoragePaths.Relative(desiredName));
                if (Directory.Exists(target) || File.Exists(target))
                {
                    if (option == NameCollisionOption.GenerateUniqueName)
                    {
                        target = global::System.IO.Path.Combine(parent, StoragePaths.UniqueName(parent, desiredName));
                    }
                    else if (option == NameCollisionOption.ReplaceExisting && Directory.Exists(target))
                    {
                        Directory.Delete(target, true);
                    }
                    else
                    {
                        throw StoragePaths.Exists(target);
                    }
                }

                Directory.Move(this.Path, target);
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
                if (!Directory.Exists(this.Path))
                {
                    throw new FileNotFoundException("The system cannot find the file specified.", this.Path);
                }

                Directory.Delete(this.Path, true);
            }));
        }

        public IAsyncOperation<BasicProperties> GetBasicPropertiesAsync()
        {
            return AsyncInfo.Run(token => Task.Run(() =>
            {
                var info = new DirectoryInfo(this.Path);
                return new BasicProperties(0, new DateTimeOffset(info.LastWriteTime), new DateTimeOffset(info.CreationTime));
            }));
        }

        public bool IsOfType(StorageItemTypes type)
        {
            return type == StorageItemTypes.Folder;
        }

        private IStorageItem Find(string name)
        {
            string path = Resolve(this, name);
            if (Directory.Exists(path))
            {
                return new StorageFolder(path);
            }

            if (File.Exists(path))
            {
                return new StorageFile(path);
            }

            return null;
        }

        internal List<StorageFile> Files(SearchOption option)
        {
            return Directory.GetFiles(this.Path, "*", option)
                .Where(p => !p.EndsWith(StorageStreamTransaction.TempSuffix, StringComparison.Ordinal))
                .OrderBy(p => p, StringComparer.OrdinalIgnoreCase)
                .Select(p => new StorageFile(p))
                .ToList();
        }
    }
}

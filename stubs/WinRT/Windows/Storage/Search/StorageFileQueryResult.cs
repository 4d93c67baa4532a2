// Stand-in for Windows.Storage.Search.StorageFileQueryResult (Windows Runtime): lists the folder's
// files that match the query's file types and name filter; ContentsChanged follows the disk.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using Windows.Foundation;

namespace Windows.Storage.Search
{
    public sealed class StorageFileQueryResult : IStorageQueryResultBase
    {
        private readonly QueryOptions options;
        private FileSystemWatcher watcher;
        private TypedEventHandler<IStorageQueryResultBase, object> contentsChanged;

        internal StorageFileQueryResult(StorageFolder folder, QueryOptions options)
        {
            this.Folder = folder;
            this.options = options ?? new QueryOptions();
        }

        public StorageFolder Folder { get; private set; }

        public event TypedEventHandler<IStorageQueryResultBase, object> ContentsChanged
        {
            add
            {
                lock (this.options)
                {
                    this.contentsChanged += value;
                    if (this.watcher == null)
                    {
                        this.watcher = new FileSystemWatcher(this.Folder.Path) { IncludeSubdirectories = this.options.FolderDepth == FolderDepth.Deep };
                        FileSystemEventHandler changed = (s, e) => this.RaiseContentsChanged();
                        this.watcher.Created += changed;
                        this.watcher.Deleted += changed;
                        this.watcher.Changed += changed;
                        this.watcher.Renamed += (s, e) => this.RaiseContentsChanged();
                        this.watcher.EnableRaisingEvents = true;
                    }
                }
            }

            remove
            {
                lock (this.options)
                {
                    this.contentsChanged -= value;
                }
            }
        }

        public IAsyncOperation<IReadOnlyList<StorageFile>> GetFilesAsync()
        {
            return AsyncInfo.Run(token => Task.Run(() => (IReadOnlyList<StorageFile>)this.Matches().ToList()));
        }

        public IAsyncOperation<IReadOnlyList<StorageFile>> GetFilesAsync(uint startIndex, uint maxNumberOfItems)
        {
            return AsyncInfo.Run(token => Task.Run(() => (IReadOnlyList<StorageFile>)this.Matches().Skip((int)startIndex).Take((int)maxNumberOfItems).ToList()));
        }

        public IAsyncOperation<uint> GetItemCountAsync()
        {
            return AsyncInfo.Run(token => Task.Run(() => (uint)this.Matches().Count()));
        }

        private IEnumerable<StorageFile> Matches()
        {
            var depth = this.options.FolderDepth == FolderDepth.Deep ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly;
            var types = this.options.FileTypeFilter.Where(t => t != "*").ToList();
            string name = NameFilter(this.options.UserSearchFilter);
            return this.Folder.Files(depth).Where(file =>
                (types.Count == 0 || types.Any(t => string.Equals(t, file.FileType, StringComparison.OrdinalIgnoreCase))) &&
                (name == null || file.Name.IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0 &&
                    (!IsExact(this.options.UserSearchFilter) || string.Equals(name, file.Name, StringComparison.OrdinalIgnoreCase))));
        }

        /// <summary>The name a filter asks for: System.FileName:"x" or plain words.</summary>
        private static string NameFilter(string filter)
        {
            if (string.IsNullOrWhiteSpace(filter))
            {
                return null;
            }

            const string FileName = "System.FileName:";
            string value = filter.Trim();
            if (value.StartsWith(FileName, StringComparison.OrdinalIgnoreCase))
            {
                value = value.Substring(FileName.Length);
            }

            return value.Trim('"');
        }

        private static bool IsExact(string filter)
        {
            return filter != null && filter.TrimStart().StartsWith("System.FileName:", StringComparison.OrdinalIgnoreCase);
        }

        private void RaiseContentsChanged()
        {
            var handler = this.contentsChanged;
            if (handler != null)
            {
                handler(this, null);
            }
        }
    }
}

// Stand-in for Windows.Storage.StorageStreamTransaction (Windows Runtime): writes go to a side file
// (starting as a copy of the file) that CommitAsync puts in the file's place in one step.
using System;
using System.IO;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Storage.Streams;

namespace Windows.Storage
{
    public sealed class StorageStreamTransaction : IDisposable
    {
        /// <summary>Ending of the side file a transaction writes to.</summary>
        internal const string TempSuffix = ".~transaction";

        private readonly string path;
        private readonly string tempPath;
        private readonly FileStream stream;
        private bool committed;

        internal StorageStreamTransaction(string path)
        {
            this.path = path;
            this.tempPath = path + TempSuffix;
            if (File.Exists(path))
            {
                File.Copy(path, this.tempPath, true);
            }

            this.stream = new FileStream(this.tempPath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
            this.Stream = new NetStreamAdapter(this.stream, true);
        }

        public IRandomAccessStream Stream { get; private set; }

        public IAsyncAction CommitAsync()
        {
            return AsyncInfo.Run(token => Task.Run(() =>
            {
                lock (this.stream)
                {
                    if (this.committed)
                    {
                        throw new InvalidOperationException("The transaction has already been committed.");
                    }

                    this.stream.Flush(true);
                    this.stream.Dispose();
                    File.Move(this.tempPath, this.path, true);
                    this.committed = true;
                }
            }));
        }

        public void Dispose()
        {
            lock (this.stream)
            {
                this.stream.Dispose();
                if (!this.committed && File.Exists(this.tempPath))
                {
                    File.Delete(this.tempPath);
                }
            }
        }
    }
}

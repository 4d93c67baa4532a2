// Stand-in for Windows.Storage.Streams.InMemoryRandomAccessStream (Windows Runtime): a memory stream.
using System.IO;
using Windows.Foundation;

namespace Windows.Storage.Streams
{
    public sealed class InMemoryRandomAccessStream : IRandomAccessStream
    {
        private readonly NetStreamAdapter adapter = new NetStreamAdapter(new MemoryStream(), true);

        /// <summary>The memory stream behind this one.</summary>
        internal Stream Stream
        {
            get { return this.adapter.Stream; }
        }

        public ulong Size
        {
            get { return this.adapter.Size; }
            set { this.adapter.Size = value; }
        }

        public ulong Position
        {
            get { return this.adapter.Position; }
        }

        public bool CanRead
        {
            get { return true; }
        }

        public bool CanWrite
        {
            get { return true; }
        }

        public IInputStream GetInputStreamAt(ulong position)
        {
            return this.adapter.GetInputStreamAt(position);
        }

        public IOutputStream GetOutputStreamAt(ulong position)
        {
            return this.adapter.GetOutputStreamAt(position);
        }

        public void Seek(ulong position)
        {
            this.adapter.Seek(position);
        }

        public IRandomAccessStream CloneStream()
        {
            return this.adapter.CloneStream();
        }

        public IAsyncOperationWithProgress<IBuffer, uint> ReadAsync(IBuffer buffer, uint count, InputStreamOptions options)
        {
            return this.adapter.ReadAsync(buffer, count, options);
        }

        public IAsyncOperationWithProgress<uint, uint> WriteAsync(IBuffer buffer)
        {
            return this.adapter.WriteAsync(buffer);
        }

        public IAsyncOperation<bool> FlushAsync()
        {
            return this.adapter.FlushAsync();
        }

        public void Dispose()
        {
            this.adapter.Dispose();
        }
    }
}

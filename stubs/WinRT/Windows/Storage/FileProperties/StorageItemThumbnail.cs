// Stand-in for Windows.Storage.FileProperties.StorageItemThumbnail (Windows Runtime): a thumbnail's
// picture as a stream (the picture file itself; the stand-in does not scale it).
using System.IO;
using Windows.Foundation;
using Windows.Storage.Streams;

namespace Windows.Storage.FileProperties
{
    public sealed class StorageItemThumbnail : IRandomAccessStreamWithContentType
    {
        private readonly NetStreamAdapter stream;

        internal StorageItemThumbnail(string picturePath, ThumbnailType type, string contentType)
        {
            this.Type = type;
            this.stream = new NetStreamAdapter(picturePath == null ? (Stream)new MemoryStream() : File.OpenRead(picturePath), true, contentType);
        }

        public ThumbnailType Type { get; private set; }

        public string ContentType
        {
            get { return this.stream.ContentType; }
        }

        public ulong Size
        {
            get { return this.stream.Size; }
            set { this.stream.Size = value; }
        }

        public ulong Position
        {
            get { return this.stream.Position; }
        }

        public bool CanRead
        {
            get { return true; }
        }

        public bool CanWrite
        {
            get { return false; }
        }

        public IInputStream GetInputStreamAt(ulong position)
        {
            return this.stream.GetInputStreamAt(position);
        }

        public IOutputStream GetOutputStreamAt(ulong position)
        {
            return this.stream.GetOutputStreamAt(position);
        }

        public void Seek(ulong position)
        {
            this.stream.Seek(position);
        }

        public IRandomAccessStream CloneStream()
        {
            return this.stream.CloneStream();
        }

        public IAsyncOperationWithProgress<IBuffer, uint> ReadAsync(IBuffer buffer, uint count, InputStreamOptions options)
        {
            return this.stream.ReadAsync(buffer, count, options);
        }

        public IAsyncOperationWithProgress<uint, uint> WriteAsync(IBuffer buffer)
        {
            return this.stream.WriteAsync(buffer);
        }

        public IAsyncOperation<bool> FlushAsync()
        {
            return this.stream.FlushAsync();
        }

        public void Dispose()
        {
            this.stream.Dispose();
        }
    }
}

// Stand-in for the Windows Runtime's random-access stream over a .NET Stream (files, memory); the
// same class serves as the input/output stream views that GetInputStreamAt/GetOutputStreamAt give.
using System;
using System.IO;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using Windows.Foundation;

namespace Windows.Storage.Streams
{
    internal sealed class NetStreamAdapter : IRandomAccessStreamWithContentType
    {
        private readonly bool ownsStream;
        private long? viewPosition;

        public NetStreamAdapter(Stream stream, bool ownsStream, string contentType = "application/octet-stream")
        {
            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }

            this.Stream = stream;
            this.ownsStream = ownsStream;
            this.ContentType = contentType;
        }

        private NetStreamAdapter(Stream stream, long viewPosition, string contentType)
            : this(stream, false, contentType)
        {
            this.viewPosition = viewPosition;
        }

        /// <summary>The .NET stream behind this one.</summary>
        public Stream Stream { get; private set; }

        public string ContentType { get; private set; }

        public ulong Size
        {
            get { return (ulong)this.Stream.Length; }
            set { this.Stream.SetLength((long)value); }
        }

        public ulong Position
        {
            get { return (ulong)(this.viewPosition ?? this.Stream.Position); }
        }

        public bool CanRead
        {
            get { return this.Stream.CanRead; }
        }

        public bool CanWrite
        {
            get { return this.Stream.CanWrite; }
        }

        public IInputStream GetInputStreamAt(ulong position)
        {
            return new NetStreamAdapter(this.Stream, (long)position, this.ContentType);
        }

        public IOutputStream GetOutputStreamAt(ulong position)
        {
            return new NetStreamAdapter(this.Stream, (long)position, this.ContentType);
        }

        public void Seek(ulong position)
        {
            if (this.viewPosition.HasValue)
            {
                this.viewPosition = (long)position;
            }
            else
            {
                this.Stream.Position = (long)position;
            }
        }

        public IRandomAccessStream CloneStream()
        {
            return new NetStreamAdapter(this.Stream, 0L, this.ContentType);
        }

        public IAsyncOperationWithProgress<IBuffer, uint> ReadAsync(IBuffer buffer, uint count, InputStreamOptions options)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }

            if (count > buffer.Capacity)
            {
                throw new ArgumentOutOfRangeException("count");
            }

            return AsyncInfo.Run<IBuffer, uint>(async (token, progress) =>
            {
                var target = buffer as Buffer ?? new Buffer(count);
                int total = 0;
                while (total < count)
                {
                    int read;
                    lock (this.Stream)
                    {
                        this.MoveToView();
                        read = this.Stream.Read(target.Data, target.Offset + total, (int)count - total);
                        this.KeepViewPosition();
                    }

                    if (read <= 0)
                    {
                        break;
                    }

                    total += read;
                    progress.Report((uint)total);
                    if ((options & InputStreamOptions.Partial) != 0)
                    {
                        break;
                    }
                }

                target.Length = (uint)total;
                await Task.CompletedTask;
                return (IBuffer)target;
            });
        }

        public IAsyncOperationWithProgress<uint, uint> WriteAsync(IBuffer buffer)
        {
            var source = Buffer.Of(buffer);
            return AsyncInfo.Run<uint, uint>(async (token, progress) =>
            {
                lock (this.Stream)
                {
                    this.MoveToView();
                    this.Stream.Write(source.Data, source.Offset, (int)source.Length);
                    this.KeepViewPosition();
                }

                progress.Report(source.Length);
                await Task.CompletedTask;
                return source.Length;
            });
        }

        public IAsyncOperation<bool> FlushAsync()
        {
            return AsyncInfo.Run(async token =>
            {
                await this.Stream.FlushAsync(token);
                return true;
            });
        }

        public void Dispose()
        {
            if (this.ownsStream)
            {
                this.Stream.Dispose();
            }
        }

        private void MoveToView()
        {
            if (this.viewPosition.HasValue)
            {
                this.Stream.Position = this.viewPosition.Value;
            }
        }

        private void KeepViewPosition()
        {
            if (this.viewPosition.HasValue)
            {
                this.viewPosition = this.Stream.Position;
            }
        }
    }
}

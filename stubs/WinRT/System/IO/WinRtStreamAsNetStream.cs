// Stand-in for the .NET for Windows Runtime adapter that shows a Windows Runtime stream as a .NET Stream.
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Storage.Streams;

namespace System.IO
{
    internal sealed class WinRtStreamAsNetStream : Stream
    {
        private readonly IInputStream input;
        private readonly IOutputStream output;
        private readonly IRandomAccessStream random;

        public WinRtStreamAsNetStream(IInputStream input, IOutputStream output)
        {
            this.input = input;
            this.output = output;
            this.random = (input ?? (object)output) as IRandomAccessStream;
        }

        public override bool CanRead
        {
            get { return this.input != null && (this.random == null || this.random.CanRead); }
        }

        public override bool CanWrite
        {
            get { return this.output != null && (this.random == null || this.random.CanWrite); }
        }

        public override bool CanSeek
        {
            get { return this.random != null; }
        }

        public override long Length
        {
            get { return (long)this.RandomStream.Size; }
        }

        public override long Position
        {
            get { return (long)this.RandomStream.Position; }
            set { this.RandomStream.Seek((ulong)value); }
        }

        private IRandomAccessStream RandomStream
        {
            get
            {
                if (this.random == null)
                {
                    throw new NotSupportedException("The stream does not support seeking.");
                }

                return this.random;
            }
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            if (this.input == null)
            {
                throw new NotSupportedException("The stream does not support reading.");
            }

            var target = buffer.AsBuffer(offset, 0, count);
            var result = this.input.ReadAsync(target, (uint)count, InputStreamOptions.Partial).AsTask().GetAwaiter().GetResult();
            if (!ReferenceEquals(result, target))
            {
                result.CopyTo(0, buffer, offset, (int)result.Length);
            }

            return (int)result.Length;
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            if (this.output == null)
            {
                throw new NotSupportedException("The stream does not support writing.");
            }

            this.output.WriteAsync(buffer.AsBuffer(offset, count)).AsTask().GetAwaiter().GetResult();
        }

        public override void Flush()
        {
            if (this.output != null)
            {
                this.output.FlushAsync().AsTask().GetAwaiter().GetResult();
            }
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            long target = origin == SeekOrigin.Begin ? offset : origin == SeekOrigin.Current ? this.Position + offset : this.Length + offset;
            this.Position = target;
            return target;
        }

        public override void SetLength(long value)
        {
            this.RandomStream.Size = (ulong)value;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.input != null)
                {
                    this.input.Dispose();
                }

                if (this.output != null && !ReferenceEquals(this.output, this.input))
                {
                    this.output.Dispose();
                }
            }

            base.Dispose(disposing);
        }
    }
}

namespace Nokia.Utilities.Compression
{
    using System;
    using System.IO;
    using Bcl = System.IO.Compression;

    /// <summary>
    /// Shared body of GZipStream and DeflateStream: reads or writes the flavour's compressed format over an
    /// inner stream, with the platform's deflate engine doing the work.
    /// </summary>
    public abstract class ZlibBaseStream : Stream
    {
        private readonly Stream inner;

        internal ZlibBaseStream(Stream stream, CompressionMode mode, ZlibStreamFlavor flavor, bool leaveOpen)
        {
            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }

            var bclMode = mode == CompressionMode.Compress ? Bcl.CompressionMode.Compress : Bcl.CompressionMode.Decompress;
            switch (flavor)
            {
                case ZlibStreamFlavor.GZIP:
                    this.inner = new Bcl.GZipStream(stream, bclMode, leaveOpen);
                    break;
                case ZlibStreamFlavor.DEFLATE:
                    this.inner = new Bcl.DeflateStream(stream, bclMode, leaveOpen);
                    break;
                default:
                    this.inner = new Bcl.ZLibStream(stream, bclMode, leaveOpen);
                    break;
            }
        }

        public override bool CanRead
        {
            get { return this.inner.CanRead; }
        }

        public override bool CanSeek
        {
            get { return false; }
        }

        public override bool CanWrite
        {
            get { return this.inner.CanWrite; }
        }

        public override long Length
        {
            get { throw new NotSupportedException(); }
        }

        public override long Position
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        public override void Flush()
        {
            this.inner.Flush();
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            return this.inner.Read(buffer, offset, count);
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            throw new NotSupportedException();
        }

        public override void SetLength(long value)
        {
            throw new NotSupportedException();
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            this.inner.Write(buffer, offset, count);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.inner.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}

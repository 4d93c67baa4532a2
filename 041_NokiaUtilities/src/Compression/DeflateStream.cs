namespace Nokia.Utilities.Compression
{
    using System.IO;

    /// <summary>
    /// Reads or writes raw DEFLATE data (RFC 1951) over another stream, e.g. an HTTP body sent with
    /// Content-Encoding deflate.
    /// </summary>
    public class DeflateStream : ZlibBaseStream
    {
        public DeflateStream(Stream stream, CompressionMode mode)
            : this(stream, mode, false)
        {
        }

        public DeflateStream(Stream stream, CompressionMode mode, bool leaveOpen)
            : base(stream, mode, ZlibStreamFlavor.DEFLATE, leaveOpen)
        {
        }
    }
}

namespace Nokia.Utilities.Compression
{
    using System.IO;

    /// <summary>
    /// Reads or writes the GZIP format (RFC 1952) over another stream, e.g. an HTTP body sent with
    /// Content-Encoding gzip.
    /// </summary>
    public class GZipStream : ZlibBaseStream
    {
        public GZipStream(Stream stream, CompressionMode mode)
            : this(stream, mode, false)
        {
        }

        public GZipStream(Stream stream, CompressionMode mode, bool leaveOpen)
            : base(stream, mode, ZlibStreamFlavor.GZIP, leaveOpen)
        {
        }
    }
}

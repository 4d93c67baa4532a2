/*
 * Compresses and decompresses byte arrays in memory with the zlib stream from Ionic.Zlib, and
 * names the HTTP header and value used to mark such payloads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using Ionic.Zlib;

namespace Nokia.Analytics.Internal.Platform
{
    static class PlatformCompression
    {
        public const string PROTOCOL_HTTP_HEADER_CONTENT_ENCODING = "Content-Encoding";
        public const string PROTOCOL_HTTP_HEADER_CONTENT_ENCODING_VALUE = "Deflate";

        public static byte[] Deflate(byte[] inputData)
        {
            using (MemoryStream assemblyStream = new MemoryStream())
            {
                using (ZlibStream compressor = new ZlibStream(assemblyStream, CompressionMode.Compress))
                {
                    compressor.Write(inputData, 0, inputData.Length);
                    compressor.Flush();
                    // Closing the compressor writes the remaining compressed data and trailer;
                    // ToArray still works on the MemoryStream after the compressor has closed it.
                    compressor.Close();
                }

                return assemblyStream.ToArray();
            }
        }

        public static byte[] Inflate(byte[] inputData)
        {
            using (var outputStream = new MemoryStream())
            {
                using (var inputStream = new MemoryStream(inputData))
                {
                    using (var unpackingStream = new ZlibStream(inputStream, CompressionMode.Decompress))
                    {
                        // CopyTo reads until the zlib stream reports its end, so the returned
                        // array holds the whole decompressed data.
                        unpackingStream.CopyTo(outputStream);
                    }
                }
                return outputStream.ToArray();
            }
        }
    }  // class PlatformCompression
}  // namespace Nokia.Analytics.Internal.Platform

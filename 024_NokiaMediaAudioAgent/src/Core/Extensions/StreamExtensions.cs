using System;
using System.IO;

namespace Nokia.Media.AudioAgent.Core.Extensions
{
    public static class StreamExtensions
    {
        /// <summary>
        /// A copy of the stream's content from its start in a new memory stream (positioned at 0), read in blocks of
        /// the given size, that the caller may keep after the source is closed; null when there is no stream or it
        /// can't be read.
        /// </summary>
        public static Stream SafeStream(this Stream stream, int bufferSize)
        {
            if (stream == null || !stream.CanRead)
            {
                return null;
            }

            try
            {
                if (stream.CanSeek)
                {
                    stream.Position = 0;
                }

                var copy = new MemoryStream();
                stream.CopyTo(copy, Math.Max(bufferSize, 1));
                copy.Position = 0;
                return copy;
            }
            catch (IOException)
            {
                return null;
            }
            catch (ObjectDisposedException)
            {
                return null;
            }
        }
    }
}

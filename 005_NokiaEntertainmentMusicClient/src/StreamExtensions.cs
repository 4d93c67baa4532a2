using System.IO;
using System.Text;

namespace Nokia.Entertainment.Music.Client
{
    public static class StreamExtensions
    {
        private const int BufferLength = 4096;
        
        /// <summary>
        /// Returns a string with the content of the stream.
        /// </summary>
        /// <param name="stream">Stream to parse</param>
        /// <returns>A string with the stream contents</returns>
        public static string AsString(this Stream stream)
        {
            return AsString(stream, Encoding.UTF8);
        }

        /// <summary>
        /// Returns a string with the content of the stream.
        /// </summary>
        /// <param name="stream">Stream to parse</param>
        /// <param name="encoding">The encoding to be used while reading the stream.</param>
        /// <returns>A string with the stream contents</returns>
        public static string AsString(this Stream stream, Encoding encoding)
        {
            if (stream != null)
            {
                using (stream)
                {
                    var sb = new StringBuilder();
                    var buffer = new char[BufferLength];
                    int count;

                    // Reads in 4096-character chunks until Read returns 0, so a stream of any
                    // length is read whole without knowing its size up front.
                    using (var reader = new StreamReader(stream, encoding))
                    {
                        while ((count = reader.Read(buffer, 0, BufferLength)) != 0)
                        {
                            sb.Append(buffer, 0, count);
                        }
                    }
                    return sb.ToString();
                }
            }
            return string.Empty;
        }
    }
}

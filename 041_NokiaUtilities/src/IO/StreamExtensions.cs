namespace Nokia.Utilities.IO
{
    #region Using Directives

    using System.IO;
    using System.Text;
    using System.Windows.Media.Imaging;

    #endregion

    /// <summary>
    /// Provides extension methods to handle input and output on <see cref="Stream"/>.
    /// </summary>
    public static class StreamExtensions
    {
        #region Constants

        /// <summary>
        /// Number of characters read per call, not bytes.
        /// </summary>
        private const int BufferLength = 4096;

        #endregion

        /// <summary>
        /// Returns the string representation of the current stream.
        /// </summary>
        /// <param name="stream">
        /// The current <see cref="Stream"/> object.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public static string AsString(this Stream stream)
        {
            // UTF-8 is the default encoding.
            return stream.AsString(Encoding.UTF8);
        }

        /// <summary>
        /// Returns the string representation of the current stream with the specified encoding method.
        /// </summary>
        /// <param name="stream">
        /// The current <see cref="Stream"/> object.
        /// </param>
        /// <param name="encoding">
        /// The encoding that specifies the character encoding used to construct the value.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public static string AsString(this Stream stream, Encoding encoding)
        {
            // A null stream gives an empty string rather than an exception.
            if (stream != null)
            {
                var builder = new StringBuilder();
                var buffer = new char[BufferLength];
                int length;
                // The stream is disposed after reading, so the caller cannot use it again. Reading
                // starts at the stream's current position.
                using (stream)
                {
                    using (var reader = new StreamReader(stream, encoding))
                    {
                        // Read returns 0 only at the end of the stream.
                        while ((length = reader.Read(buffer, 0, BufferLength)) != 0)
                        {
                            builder.Append(buffer, 0, length);
                        }
                    }
                }

                return builder.ToString();
            }

            return string.Empty;
        }

        /// <summary>
        /// Converts the stream to a bitmap image.
        /// </summary>
        /// <param name="stream">
        /// The current <see cref="Stream"/> object.
        /// </param>
        /// <returns>
        /// The converted <see cref="BitmapImage"/> object.
        /// </returns>
        public static BitmapImage ToBitmapImage(this Stream stream)
        {
            var bitmap = new BitmapImage();
            // The stream is not disposed here. It stays owned by the caller.
            bitmap.SetSource(stream);
            return bitmap;
        }
    }
}

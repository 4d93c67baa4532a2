namespace GarvaTo.Droid.BackgroundAudio.ClientSpecific {
    using GarvaTo.Features.ClientSpecific;
    using GarvaTo.Features.Environment;
    using System.IO;
    using System.Security.Cryptography;
    using System.Text;

    /// <summary>
    /// Signs data with HMAC-SHA1 keyed by the UTF-8 bytes of the consumer secret. The output is
    /// Base64: 28 characters for the 20-byte digest.
    /// </summary>
    public class AndroidAnonAuthenticationHasher : IAnonAuthenticationHasher {
        private readonly string _consumerSecret;

        /// <summary>
        /// Initialises a new instance of the <see cref="AndroidAnonAuthenticationHasher"/> class.
        /// </summary>
        /// <param name="clientSettings">An instance of client settings.</param>
        public AndroidAnonAuthenticationHasher(IClientSettings clientSettings) {
            // Without settings the secret stays null.
            if (clientSettings != null) {
                _consumerSecret = clientSettings.ConsumerSecret;
            }
        }

        public string HashForAnonAuthentication(string data) {
            // Null data returns the secret itself, unhashed.
            if (data == null) {
                return _consumerSecret;
            }

            using (var hmac = new HMACSHA1(Encoding.UTF8.GetBytes(_consumerSecret)))
            using (Stream dataStream = StringToStream(data)) {
                return System.Convert.ToBase64String(hmac.ComputeHash(dataStream));
            }
        }

        /// <summary>
        /// Converts a string to a stream.
        /// </summary>
        /// <param name="str">The string to convert.</param>
        /// <returns>A stream containing the string.</returns>
        private Stream StringToStream(string str) {
            var stream = new MemoryStream();
            // StreamWriter writes UTF-8 without a byte order mark. The writer is not disposed, as
            // that would close the stream, and the position is reset so hashing reads from the
            // start.
            var writer = new StreamWriter(stream);
            writer.Write(str);
            writer.Flush();
            stream.Position = 0;
            return stream;
        }
    }
}

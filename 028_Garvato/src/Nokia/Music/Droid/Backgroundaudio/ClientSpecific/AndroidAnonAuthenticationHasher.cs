/*
 * Signs anonymous-authentication data with HMAC-SHA1, keyed by the UTF-8 bytes of the client's
 * consumer secret, and returns the digest as Base64.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using Nokia.Music.Features.ClientSpecific;
using Nokia.Music.Features.Environment;
using Encoding = System.Text.Encoding;
using Stream = System.IO.Stream;

namespace Nokia.Music.Droid.Backgroundaudio.ClientSpecific
{
    public class AndroidAnonAuthenticationHasher : IAnonAuthenticationHasher
    {
        private readonly string _consumerSecret;

        public AndroidAnonAuthenticationHasher(IClientSettings clientSettings)
        {
            _consumerSecret = clientSettings.ConsumerSecret;
        }

        public string HashForAnonAuthentication(string data)
        {
            using (var algorithm = new HMACSHA1(Encoding.UTF8.GetBytes(_consumerSecret)))
            {
                using (Stream stream = StringToStream(data))
                {
                    var hash = algorithm.ComputeHash(stream);
                    // The 20-byte SHA-1 digest always becomes a 28-character Base64 string.
                    return Convert.ToBase64String(hash);
                }
            }
        }

        /// <summary>
        /// StreamWriter writes UTF-8 without a byte-order mark, so the hashed bytes equal the UTF-8
        /// encoding of the input. Rewinding to position 0 is needed, or ComputeHash would read
        /// nothing. The writer is left undisposed because disposing it would close the stream.
        /// </summary>
        private Stream StringToStream(string str)
        {
            var stream = new MemoryStream();
            var writer = new StreamWriter(stream);
            writer.Write(str);
            writer.Flush();
            stream.Position = 0;
            return stream;
        }
    }
}

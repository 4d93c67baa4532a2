/*
 * Computes a Base64 HMAC-SHA1 signature of a string, keyed with the secret's UTF-8 bytes. The
 * 20-byte digest becomes 28 Base64 characters.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Nokia.Media.AudioAgent.Core
{
    public class TokenAuthHasher
    {
        public string HashForTokenAuthentication(string consumerSecret, string data)
        {
            using (var hmac = new HMACSHA1(Encoding.UTF8.GetBytes(consumerSecret)))
            {
                using (Stream stream = StringToStream(data))
                {
                    byte[] signatureBytes = hmac.ComputeHash(stream);
                    return Convert.ToBase64String(signatureBytes);
                }
            }
        }

        private Stream StringToStream(string str)
        {
            // StreamWriter defaults to UTF-8 without a byte-order mark here. Flushing and
            // resetting Position let ComputeHash read every byte from the start. The writer is not
            // disposed, because that would close the returned stream.
            var memoryStream = new MemoryStream();
            var streamWriter = new StreamWriter(memoryStream);
            streamWriter.Write(str);
            streamWriter.Flush();
            memoryStream.Position = 0;
            return memoryStream;
        }
    }
}

/*
 * Hashes the UTF-8 bytes of a string and returns the digest as uppercase hexadecimal text, using
 * MD5 for path hashing and SHA-1 for general string hashing.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using Nokia.Music.Features.ClientSpecific;

namespace Nokia.Music.Client.Droid.ClientSpecific
{
    public class AndroidHasher : IHasher
    {
        public string HashForPath(string data)
        {
            // MD5 is faster and more than strong enough for trivial purposes.
            var hash = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(data));

            // BitConverter puts hyphens between the hex byte pairs, so the 16-byte MD5 digest
            // becomes 47 characters, such as "0A-1B-…".
            return BitConverter.ToString(hash);
        }

        public string HashSHA1String(string input)
        {
            var sha1 = SHA1.Create();
            byte[] inputBytes = Encoding.UTF8.GetBytes(input);
            byte[] hash = sha1.ComputeHash(inputBytes);

            // Stripping the hyphens leaves two hex characters per byte, so the 20-byte SHA-1
            // digest becomes a 40-character string.
            return BitConverter.ToString(hash).Replace("-", string.Empty);
        }
    }
}

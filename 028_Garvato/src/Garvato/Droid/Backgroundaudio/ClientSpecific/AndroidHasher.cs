/*
 * Computes string hashes over UTF-8 bytes and formats them as uppercase hex.
 */
namespace GarvaTo.Droid.BackgroundAudio.ClientSpecific
{
	using GarvaTo.Features.ClientSpecific;
    using System;
    using System.Text;
    using System.Security.Cryptography;

    public class AndroidHasher : IHasher
	{
        public string HashForPath(string data)
        {
            var md5 = MD5.Create();
            var hash = md5.ComputeHash(Encoding.UTF8.GetBytes(data));
            // BitConverter gives hyphen-separated pairs, so the 16 MD5 bytes become 47 characters
            // of the form "AB-CD-...".
            return BitConverter.ToString(hash);
        }

        public string HashSHA1String(string input)
        {
            SHA1 sha1 = SHA1.Create();

            byte[] arrayToHash = System.Text.Encoding.UTF8.GetBytes(input);
            byte[] hash = sha1.ComputeHash(arrayToHash);
            // With hyphens removed, the 20 SHA-1 bytes give 40 hex characters.
            return BitConverter.ToString(hash).Replace("-", string.Empty);
        }
    }
}

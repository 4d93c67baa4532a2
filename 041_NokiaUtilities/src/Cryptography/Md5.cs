namespace Nokia.Utilities.Cryptography
{
    using System;
    using System.Globalization;
    using System.Security.Cryptography;
    using System.Text;

    /// <summary>
    /// MD5 hashing helpers (used to keep lock names and cache file names short and file-system safe).
    /// </summary>
    public static class Md5
    {
        /// <summary>
        /// Hashes the UTF-8 bytes of the text and returns the 32 lower-case hex digits of the digest.
        /// </summary>
        public static string GetMd5String(string text)
        {
            if (text == null)
            {
                throw new ArgumentNullException("text");
            }

            var hash = MD5.HashData(Encoding.UTF8.GetBytes(text));
            var sb = new StringBuilder(hash.Length * 2);
            foreach (var b in hash)
            {
                sb.Append(b.ToString("x2", CultureInfo.InvariantCulture));
            }

            return sb.ToString();
        }
    }
}

using System;
using System.Linq;
using System.Security.Cryptography;
using System.Net.NetworkInformation;
using Nokia.Analytics.Internal.Utilities;

namespace Nokia.Analytics.Internal.Platform
{
    class PlatformCryptography
    {
        /// <summary>
        /// Use the SHA1 cryptography service provider in lieu of the Rfc2898DeriveBytes
        /// class that is unavailable on the Silverlight runtime.
        /// </summary>
        /// <param name="sourceData">
        /// The byte array for which we need a SHA1 hash calculated
        /// <returns>
        /// The 160 bit hash calculated from the source data array
        /// </returns>
        public static byte[] ComputeSHA1(byte[] sourceData)
        {
            byte[] hashedData = null;

            SHA1Managed sha = new SHA1Managed();

            // Always 20 bytes out. A null sourceData throws.
            hashedData = sha.ComputeHash(sourceData);

            return hashedData;

        }  // ComputeSHA1(source data to hash)

        /// <summary>
        /// Use the Random number cryptography service provider to generate a secure randow number
        /// string.
        /// Address Analytics ID Generation findings that we need a secure random identifier and
        /// that the current implementation using TimeStamp and .Net Random numbers was not secure
        /// enough to guarantee the uniqueness we require.
        /// </summary>
        /// <param name="returnStringLength">
        /// The number of hex characters we want in the return string.
        /// <returns>
        /// The string equivalent of a random number using 4 random hex characters
        /// </returns>
        public static String GenerateRandomIdentifier(Int32 returnStringLength)
        {
            String myRandomAnalyticsIdentifier = String.Empty;
            // Two hex characters per byte, so 32 gives 16 random bytes and 32 characters. An odd
            // length rounds down, e.g. 7 gives 6 characters, and 0 gives an empty string.
            Int32 randomByteCount = (returnStringLength / 2);
            RNGCryptoServiceProvider secureRandomGenerator = null;

            secureRandomGenerator = new RNGCryptoServiceProvider();

            byte[] randomData = new byte[randomByteCount];

            secureRandomGenerator.GetBytes(randomData);

            // BitConverter yields "0A-1B-..."; removing the dashes leaves uppercase hex only.
            myRandomAnalyticsIdentifier = BitConverter.ToString(randomData).Replace("-", string.Empty);

            return myRandomAnalyticsIdentifier;
        }  // GenerateRandomIdentifier()

        /// <summary>
        /// Calculate the salted hash for use in the creation of anonymous identifiers. 
        /// </summary>
        /// <param name="source">The collection of bytes that we require to be hashed.</param>
        /// <returns></returns>
        public static string ComputeSaltedSHA(byte[] source)
        {
            // Use ticks since epoch 1 Jan 1970, this is the easiest way to securely store the "secure"
            // randon salt in multiple calls
            byte[] salt = TimeUtils.GetTimeSince1970Bytes(DateTime.Now);

            // Use a random number for padding the hash with additional randomness
            byte[] paddingSeed = new byte[1];
            new RNGCryptoServiceProvider().GetBytes(paddingSeed);
            // A seed byte of 0 to 255 maps to padding 2 to 63. It is written big-endian into four
            // bytes, so the first three are always zero; 45 becomes 00 00 00 2D.
            int padding = 2 + (paddingSeed[0] % 62);
            byte[] bytePadded = new byte[]
                {(byte)(padding >> 24),
                (byte)(padding >> 16),
                (byte)(padding >> 8),
                (byte)(padding)};

            // Concatenate the source and the random salt
            byte[] saltedSource = new byte[source.Length + salt.Length + bytePadded.Length];
            // Hash input is source, then the time salt, then the padding; reordering changes every
            // result. Because the salt and padding vary, the same source hashes differently on
            // each call.
            Array.Copy(source, 0, saltedSource, 0, source.Length);
            Array.Copy(salt, 0, saltedSource, source.Length, salt.Length);
            Array.Copy(bytePadded, 0, saltedSource, source.Length + salt.Length, bytePadded.Length);

            // Calculate the hash
            byte[] hashedSalt = PlatformCryptography.ComputeSHA1(saltedSource); 

            // Return the expected string
            return Convert.ToBase64String(hashedSalt);
        }
    }  // class PlatformCryptography

}  // namespace Nokia.Analytics.Internal.Platform

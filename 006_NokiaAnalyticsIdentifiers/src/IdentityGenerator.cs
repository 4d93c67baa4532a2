using System;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Storage.Streams;
using Windows.Security.Cryptography.Core;
using Windows.Security.Cryptography;

namespace Nokia.Analytics.Identifiers
{
    /// <summary>
    /// Identifier generator class to create new identifier.
    /// </summary>
    static class IdentityGenerator
	{
        /// <summary>
        /// Generates a new identifier
        /// </summary>
        /// <returns>the new identifier</returns>
        public static string GenerateNewIdentity()
		{
            // The salt is 4 bytes, the random part 16 bytes and the time 8 bytes, so the hashed
            // input is always 28 bytes in that order.
            byte[] saltARandom = GetSalt();

            // The argument is halved inside, so 32 yields 16 random bytes, not 32.
            byte[] randomIdentifier = GenerateRandomIdentifier(32);
            byte[] currentTime = GetTimeBytes();

            // concatenate the salt together with the data
            byte[] concatenatedArrays = new byte[randomIdentifier.Length + saltARandom.Length + currentTime.Length];

            // Changing the order of these copies changes every future identifier, though stored
            // ones stay valid since they are only read back as text.
            Array.Copy(saltARandom, 0, concatenatedArrays, 0, saltARandom.Length);
            Array.Copy(randomIdentifier, 0, concatenatedArrays, saltARandom.Length, randomIdentifier.Length);
            Array.Copy(currentTime, 0, concatenatedArrays, saltARandom.Length + randomIdentifier.Length, currentTime.Length);

            // identifier is the SHA1 hash of the salt, the random bytes and the time.
            byte[] hashSHA1 = ComputeSHA1(concatenatedArrays);

            // return back the identifier as Base64 encoded string.
            return Convert.ToBase64String(hashSHA1);
		}

        /// <summary>
		/// Compute the SHA1 hash (in this case 160 bits) of the provided byte array.
		/// </summary>
		/// <param name="sourceData">byte array containing the data to hash.</param>
		/// <returns>byte array of the hash from the source data.</returns>
		private static byte[] ComputeSHA1(byte[] sourceData)
        {
            byte[] result = null;
            IBuffer sourceBuffer = sourceData.AsBuffer();

            // SHA1 yields 20 bytes, so the Base64 identifier is always 28 characters.
            HashAlgorithmProvider sha1 = HashAlgorithmProvider.OpenAlgorithm(HashAlgorithmNames.Sha1);
            IBuffer hashedMessage = sha1.HashData(sourceBuffer);

            result = hashedMessage.ToArray();

            return result;            
        }

        /// <summary>
        /// Gets the system date and time.
        /// </summary>
        /// <returns>byte array of the DateTime</returns>
        static byte[] GetTimeBytes()
        {
            // get the value of the start / default date + time
            long time = DateTime.Now.ToBinary(); // returns the time as a number

            // Big-endian layout: the most significant byte goes first, so the array reads the same
            // on any platform.
            byte[] timeBytes = new byte[8];

            // create an 8 element array from the long (0 > 255)
            timeBytes[0] = (byte)(time >> 56);
            timeBytes[1] = (byte)(time >> 48);
            timeBytes[2] = (byte)(time >> 40);
            timeBytes[3] = (byte)(time >> 32);
            timeBytes[4] = (byte)(time >> 24);
            timeBytes[5] = (byte)(time >> 16);
            timeBytes[6] = (byte)(time >> 8);
            timeBytes[7] = (byte)(time);

            return timeBytes;
        }

        /// <summary>
        /// Gets a value to use as the salt in the encrypted value of the identifier
        /// </summary>
        /// <returns>The salt</returns>
        static byte[] GetSalt()
        {
            // The lower bound of 2 keeps the salt at or above 2; the upper bound is exclusive, so
            // it never reaches Int32.MaxValue.
            int saltValue = new Random().Next(2, Int32.MaxValue);

            // create a new salt as array.

            // create a byte array representation of the 32 bit value.
            byte[] saltArray = new byte[4];

            // Big-endian, matching the layout used for the time bytes.
            saltArray[0] = (byte)(saltValue >> 24);
            saltArray[1] = (byte)(saltValue >> 16);
            saltArray[2] = (byte)(saltValue >> 8);
            saltArray[3] = (byte)(saltValue);

            return saltArray;
        }

        /// <summary>
        /// Generates a random identifier.
        /// </summary>
        static byte[] GenerateRandomIdentifier(int returnStringLength)
        {
            byte[] randomIdentifier;

            // use max length of half the request length.
            int length = returnStringLength / 2;
            // With an odd request length the division truncates, e.g. 33 gives 16 bytes.
            IBuffer buff = CryptographicBuffer.GenerateRandom((uint)length);

            if (buff == null)
            {
                throw new NotImplementedException("CryptographicBuffer did not produce a result");
            }

            // CopyToByteArray allocates the array, so its length equals the buffer length.
            CryptographicBuffer.CopyToByteArray(buff, out randomIdentifier);

            return randomIdentifier;
        }
	}
}

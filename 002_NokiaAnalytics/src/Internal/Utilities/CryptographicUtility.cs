/*
 * Turns strings into Base64 AES ciphertext and back, and hashes strings to Base64 SHA-1. Encrypt
 * and Decrypt mirror each other: each builds a 128-bit key from the caller's key and sets key and
 * IV the same way, so a value round-trips only when both calls get the same key bytes. A null key
 * makes both methods pass the text through unchanged.
 */
#region
using System;
using System.IO;
using System.Security.Cryptography;
#endregion

namespace Nokia.Analytics.Internal.Utilities
{
    internal static class CryptographicUtility
    {
        /// <summary>
        ///     Get an encrypted version of the provided data.
        /// </summary>
        /// <param name="data">The data that is to be encryped.</param>
        /// <param name="key">The key that is to be used for encryption.</param>
        /// <returns>The encrypted data, or the unchanged data when no key is provided.</returns>
        internal static string Encrypt(string data, byte[] key)
        {
            if (key == null)
            {
                return data;
            }

            // Only the first 16 bytes of key are used, so longer keys are truncated and a key
            // shorter than 16 bytes throws during this copy.
            byte[] rgbKey = new byte[16]; //128bits

            for (int i = 0; i < 16; i++)
            {
                rgbKey[i] = key[i];
            }

            var encryptedData = string.Empty;

            using (var aes = new AesManaged())
            {
                aes.Key = rgbKey;
                aes.IV = aes.Key;

                var encryptor = aes.CreateEncryptor(aes.Key, aes.IV);

                using (var memoryStreamResult = new MemoryStream())
                {
                    using (var cryptoStream = new CryptoStream(memoryStreamResult, encryptor, CryptoStreamMode.Write))
                    {
                        using (var streamWriter = new StreamWriter(cryptoStream))
                        {
                            streamWriter.Write(data);
                        }

                        // Disposing the writer above also disposes the CryptoStream, which writes
                        // the final padded block, so ToArray here returns the complete ciphertext
                        // even though the MemoryStream is closed.
                        encryptedData = Convert.ToBase64String(memoryStreamResult.ToArray());
                    }
                }
            }

            return encryptedData;
        }

        /// <summary>
        ///     Decrypt the provided data with the provided key.
        /// </summary>
        /// <param name="encryptedData">The data that is to be decrypted.</param>
        /// <param name="key">The key that is to be used for decryption.</param>
        /// <returns>The decrypted data or an empty string in case of errors.</returns>
        internal static string Decrypt(string encryptedData, byte[] key)
        {
            if (key == null)
            {
                return encryptedData;
            }

            var decryptedData = string.Empty;
        
            // This copy sits outside the try below, so a key shorter than 16 bytes still throws
            // from Decrypt.
            byte[] rgbKey = new byte[16]; //128bits

            for (int i = 0; i < 16; i++)
            {
                rgbKey[i] = key[i];
            }

            // Any failure inside, such as input that is not Base64, a different key or bad
            // padding, leaves decryptedData empty, so callers get an empty string instead of an
            // exception.
            try
            {
                using (var aes = new AesManaged())
                {
                    aes.Key = rgbKey;
                    aes.IV = aes.Key;

                    var decryptor = aes.CreateDecryptor(aes.Key, aes.IV);

                    using (var memoryStreamResult = new MemoryStream(Convert.FromBase64String(encryptedData)))
                    {
                        using (var cryptoStream = new CryptoStream(memoryStreamResult, decryptor, CryptoStreamMode.Read))
                        {
                            using (var streamReader = new StreamReader(cryptoStream))
                            {
                                decryptedData = streamReader.ReadToEnd();
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // ignore the any exception
            }

            return decryptedData;
        }

        internal static string GetSha1Hash(string input)
        {
            // Null and empty input both give an empty string instead of the hash of zero bytes.
            if (string.IsNullOrEmpty(input))
            {
                return "";
            }
            
            var hashAlgorithm = new SHA1Managed();
            var utf8Encoding = new System.Text.UTF8Encoding();
            // SHA-1 yields 20 bytes, so every non-empty input returns a 28-character Base64
            // string.
            hashAlgorithm.ComputeHash(utf8Encoding.GetBytes(input.ToCharArray()));

            return Convert.ToBase64String(hashAlgorithm.Hash);
        }
    }
}

/*
 * Turns strings into Base64 AES ciphertext and back. The first 16 bytes of the supplied key serve
 * as both the 128-bit AES key and the IV, so Decrypt restores only what Encrypt produced with a
 * key sharing those 16 bytes. A null key makes both methods return their input unchanged. Encrypt
 * lets exceptions reach the caller, while Decrypt reports failures through NoaUtility and returns
 * an empty string.
 */
using System.Windows;
using Nokia.Noa.Sdk.Localization;
using System;

using System;
using System.IO;
using System.Windows;
using System.Security.Cryptography;

namespace Nokia.Noa.Utilities.Storage
{
    /// <summary>
    /// Cryptography utility.
    /// </summary>
    static class NoaCryptor
    {
        /// <summary>
        /// Encrypts a string with the specified key.
        /// </summary>
        /// <param name="data">The string to encrypt.</param>
        /// <param name="key">The encryption key.</param>
        /// <returns>Returns an encrypted string.</returns>
        internal static string Encrypt(string data, byte[] key)
        {
            if (key == null)
            {
                return data;
            }

            string encrypted = string.Empty;

            // Null or empty data gives an empty string, not null.
            if (!string.IsNullOrEmpty(data))
            {
                // Aes encryption algorithm needs the length of key to be exactly 128,192 or 256 bits, so the first 16 bytes of the key are used
                byte[] initVectorBytes = new byte[16];

                // The key must hold at least 16 bytes, or this copy throws
                // IndexOutOfRangeException. Any bytes beyond the first 16 are ignored.
                for (int i = 0; i < 16; i++)
                {
                    initVectorBytes[i] = key[i];
                }

                using (AesManaged tdes = new AesManaged())
                {
                    tdes.Key = initVectorBytes;
                    tdes.IV = tdes.Key;

                    ICryptoTransform crypt = tdes.CreateEncryptor(tdes.Key, tdes.IV);
                    using (MemoryStream msEncrypt = new MemoryStream())
                    {
                        using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, crypt, CryptoStreamMode.Write))
                        {
                            // Disposing the writer closes the crypto stream, which writes the
                            // final padded block, so reading the memory stream before this point
                            // would miss that block. ToArray still returns the bytes after the
                            // memory stream is closed.
                            using (StreamWriter swEncrypt = new StreamWriter(csEncrypt))
                                swEncrypt.Write(data);

                            encrypted = System.Convert.ToBase64String(msEncrypt.ToArray());
                        }
                    }
                }
            }

            return encrypted;
        }

        /// <summary>
        /// Decrypts a string, using the specified decryption key.
        /// </summary>
        /// <param name="encryptedData">The string to decrypt.</param>
        /// <param name="key">The decryption key.</param>
        /// <returns>Returns the decrypted string.</returns>
        internal static string Decrypt(string encryptedData, byte[] key)
        {
            if (key == null)
            {
                return encryptedData;
            }

            string decrypted = string.Empty;
            byte[] initVectorBytes = new byte[16];

            // This copy sits outside the try, so a key shorter than 16 bytes throws to the caller
            // instead of being reported.
            for (int i = 0; i < 16; i++)
            {
                initVectorBytes[i] = key[i];
            }

            try
            {
                if (!string.IsNullOrEmpty(encryptedData))
                {
                    // Aes encryption algorithm needs the length of key to be exactly 128,192 or 256 bits.
                    using (AesManaged tdes = new AesManaged())
                    {
                        tdes.Key = initVectorBytes; //128 bits
                        tdes.IV = tdes.Key;

                        ICryptoTransform crypt = tdes.CreateDecryptor(tdes.Key, tdes.IV);

                        // Invalid Base64, or a CryptographicException while reading such as bad
                        // padding, is caught below and leaves decrypted empty.
                        using (MemoryStream msDecrypt = new MemoryStream(Convert.FromBase64String(encryptedData)))
                        {
                            using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, crypt, CryptoStreamMode.Read))
                            {
                                using (StreamReader srDecrypt = new StreamReader(csDecrypt))
                                {
                                    // StreamReader decodes the plaintext with its default UTF-8
                                    // encoding, matching the StreamWriter default used in Encrypt.
                                    decrypted = srDecrypt.ReadToEnd();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Sdk.Utilities.NoaUtility.SendSystemErrorNacEvent(ex);
            }

            return decrypted;
        }
    }
}

/*
 * Wraps text in AES encryption with an HMAC-SHA1 check tag, returning and accepting base64
 * strings. Encrypt appends a 20-character tag and a version marker to the text, encrypts it with
 * the first 16 key bytes and base64-encodes the result; Decrypt undoes each step in reverse and
 * checks the tag. A null key returns the input unchanged in both directions. Decrypt reports
 * failures and returns empty text instead of throwing.
 */
namespace Nokia.Noa.Utilities.Storage
{
    using System;
    using System.IO;
    using System.Security.Cryptography;
    using System.Text;
    using Nokia.Noa.Sdk.Utilities;

    /// <summary>
    /// AppStoreCryptor wrapper over Aes Encryption / Decryption for Apps
    /// </summary>
    internal static class NoaAppStoreCryptor
    {
        internal static string Encrypt(string data, byte[] key)
        {
            if (key == null)
            {
                return data;
            }

            string result = string.Empty;

            if (!string.IsNullOrEmpty(data))
            {
                // The key must have at least 16 bytes (a SHA-1 hash gives 20), or the copy throws;
                // Encrypt does not catch this.
                byte[] tempKey = new byte[16];

                for (int i = 0; i < 16; i++)
                {
                    tempKey[i] = key[i];
                }

                // Plain layout before encryption: data, then the 20-character tag, then the
                // marker.
                data = AttachVerificationHash(data, key) + Constants.NoaCryptor_Encryption_Version;

                using (AesManaged aesAlg = new AesManaged())
                {
                    aesAlg.Key = tempKey;
                    aesAlg.IV = aesAlg.Key;

                    ICryptoTransform transform = aesAlg.CreateEncryptor(aesAlg.Key, aesAlg.IV);
                    using (MemoryStream memStream = new MemoryStream())
                    {
                        using (CryptoStream crypStream = new CryptoStream(memStream, transform, CryptoStreamMode.Write))
                        {
                            // Disposing the writer closes the CryptoStream, which writes the final
                            // padded block; only after that does memStream hold the whole
                            // ciphertext, and MemoryStream.ToArray still works on the closed
                            // stream.
                            using (StreamWriter streamWriter = new StreamWriter(crypStream))
                            {
                                streamWriter.Write(data);
                            }

                            result = Convert.ToBase64String(memStream.ToArray());
                        }
                    }
                }
            }

            return result;
        }

        internal static string Decrypt(string encryptedData, byte[] key)
        {
            if (key == null)
            {
                return encryptedData;
            }

            string result = string.Empty;

            byte[] tempKey = new byte[16];

            // The key is copied before the try block, so a key shorter than 16 bytes throws to the
            // caller here too.
            for (int i = 0; i < 16; i++)
            {
                tempKey[i] = key[i];
            }

            try
            {
                if (!string.IsNullOrEmpty(encryptedData))
                {
                    using (AesManaged aesAlg = new AesManaged())
                    {
                        aesAlg.Key = tempKey;
                        aesAlg.IV = aesAlg.Key;

                        ICryptoTransform transform = aesAlg.CreateDecryptor(aesAlg.Key, aesAlg.IV);
                        using (MemoryStream memStream = new MemoryStream(Convert.FromBase64String(encryptedData)))
                        {
                            using (CryptoStream crypStream = new CryptoStream(memStream, transform, CryptoStreamMode.Read))
                            {
                                using (StreamReader reader = new StreamReader(crypStream))
                                {
                                    result = reader.ReadToEnd();

                                    // Text without the marker is returned as decrypted, with no
                                    // tag check.
                                    if (result.EndsWith(Constants.NoaCryptor_Encryption_Version))
                                    {
                                        result = result.Remove(result.Length - Constants.NoaCryptor_Encryption_Version.Length);
                                        byte[] resultBADecrypted = System.Text.Encoding.UTF8.GetBytes(result);
                                        result = DetachVerificationHash(System.Text.Encoding.UTF8.GetString(resultBADecrypted, 0, resultBADecrypted.Length), key);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                // Bad base64, bad padding or a too-short tagged string all land here, and result
                // keeps whatever it held before the failure.
                Nokia.Noa.Sdk.Utilities.NoaUtility.SendSystemErrorNacEvent(exp);
            }

            return result;
        }

        private static string AttachVerificationHash(string data, byte[] key)
        {
            // HMAC-SHA1 gives 20 bytes, which base64-encode to 28 characters; only the first 20
            // are kept as the tag.
            return data + Convert.ToBase64String(GenerateHash(System.Text.Encoding.UTF8.GetBytes(data), key)).Substring(0, 20);
        }

        private static string DetachVerificationHash(string data, byte[] key)
        {
            // The last 20 characters are taken as the tag; a mismatch returns empty text, which
            // ApplicationStorage.Read treats as a failed decryption.
            string hash = data.Substring(data.Length - 20);
            string actualData = data.Substring(0, data.Length - 20);
            string verificationHash = Convert.ToBase64String(GenerateHash(System.Text.Encoding.UTF8.GetBytes(actualData), key)).Substring(0, 20);
            if (hash == verificationHash)
            {
                return actualData;
            }

            return string.Empty;
        }

        private static byte[] GenerateHash(byte[] dataBytes, byte[] key)
        {
            // The HMAC uses the full key, all 20 bytes for a SHA-1 key, unlike AES, which uses
            // only the first 16.
            HMACSHA1 hashAlgo = new HMACSHA1();

            hashAlgo.Key = key;
            return hashAlgo.ComputeHash(dataBytes);
        }
    }
}

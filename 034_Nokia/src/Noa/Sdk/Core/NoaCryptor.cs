/*
 * Encrypts and decrypts strings with AES under the first 16 bytes of a caller's key, producing
 * Base64 of the IV followed by the ciphertext, and turns a string into a SHA-256 digest written as
 * decimal digits. Decrypt reads the layout Encrypt writes, and both return their input unchanged
 * when the key is null.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Linq;
using System.IO;
using Nokia.Noa.Sdk.Utilities;

namespace Nokia.Noa.Sdk.Core
{
    internal static class NoaCryptor
    {
        internal static string Encrypt(string data, byte[] key)
        {
            if (key == null)
            {
                return data;
            }
            // Only the first 16 bytes of the key are used, giving AES-128, and a key shorter than
            // 16 bytes throws here.
            byte[] myKey = new byte[16];
            for (int counter = 0; counter < 16; counter++)
            {
                myKey[counter] = key[counter];
            }

            string Result = string.Empty;

            using (AesManaged aes = new AesManaged())
            {
                aes.Key = myKey;
                aes.GenerateIV();
                ICryptoTransform encryptor = aes.CreateEncryptor(aes.Key, aes.IV);

                using (MemoryStream ms = new MemoryStream())
                {
                    // A fresh IV for each value, written ahead of the ciphertext for Decrypt.
                    ms.Write(aes.IV, 0, aes.IV.Length);
                    using (var cs = new CryptoStream(ms, encryptor, CryptoStreamMode.Write))
                    {
                        using (var sw = new StreamWriter(cs))
                            sw.Write(data);
                        // This reads the stream only after disposing the writer has closed the
                        // crypto stream and flushed the final padded block, and ToArray still
                        // works on a closed MemoryStream.
                        Result = Convert.ToBase64String(ms.ToArray());
                    }
                }
            }
            return Result;
        }
        internal static string Decrypt(string encryptedData, byte[] key)
        {
            if (key == null)
            {
                return encryptedData;
            }
            string Result = string.Empty;
            byte[] myKey = new byte[16];

            for (int counter = 0; counter < 16; counter++)
            {
                myKey[counter] = key[counter];
            }

            try
            {
                using (AesManaged aes = new AesManaged())
                {
                    // Malformed Base64, or fewer than 16 decoded bytes for the stream below, makes
                    // a call throw, and the catch reports any exception so the method returns an
                    // empty string.
                    byte[] encryptedBytes = Convert.FromBase64String(encryptedData);
                    aes.Key = myKey;
                    aes.IV = encryptedBytes.Take(16).ToArray();
                    ICryptoTransform decryptor = aes.CreateDecryptor(aes.Key, aes.IV);

                    using (MemoryStream ms = new MemoryStream(encryptedBytes, 16, encryptedBytes.Length - 16))
                    {
                        using (var cs = new CryptoStream(ms, decryptor, CryptoStreamMode.Read))
                        {
                            using (var sr = new StreamReader(cs))
                                Result = sr.ReadToEnd();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                NoaUtility.SendSystemErrorNacEvent(ex);
            }
            return Result;
        }

        internal static string CreateHash(string value)
        {
            SHA256Managed hash = new SHA256Managed();
            string result = string.Empty;

            byte[] bytes = hash.ComputeHash(Encoding.UTF8.GetBytes(value),
            0, Encoding.UTF8.GetByteCount(value));

            foreach (byte hashByte in bytes)
            {
                // Each byte is appended in decimal with no separator or padding, so bytes 1 and 23
                // give "123" and the output length varies.
                result = result + hashByte.ToString();
            }

            return result;
        }
    }
}

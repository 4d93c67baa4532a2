/*
 * Encrypts and decrypts strings with AES-CBC, using a key kept in the Windows PasswordVault, and
 * appends a shortened HMAC-SHA1 tag to the plaintext so that a wrong key or altered data shows up
 * on decryption. Encrypt fetches the vault credential, or creates and stores one on first use. It
 * then adds the tag and returns Base64 of a fresh IV followed by the ciphertext. Decrypt reads the
 * same credential, splits off the IV by block length, decrypts, then removes and checks the tag.
 * Decrypt can only succeed after Encrypt has stored the vault entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Windows.Security.Cryptography;
using Windows.Security.Credentials;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Storage.Streams;
using Windows.Security.Cryptography.Core;

namespace Nokia.Noa.Sdk.Utilities.Storage
{
    internal class Cryptor
    {

        /// <summary>
        /// HMAC-SHA1 gives a 20-byte MAC, which is 28 Base64 characters; the tag keeps the first 20
        /// of them.
        /// </summary>
        private static string HashingAlg = "HMAC_SHA1";
        /// <summary>
        /// AES in CBC mode with PKCS7 padding; its 16-byte block length is also the IV length that
        /// both methods use.
        /// </summary>
        private static string EncryptionAlgorithmName = "AES_CBC_PKCS7";
        #region apis
        internal static string Encrypt(string data)
        {
            string result;

            if (String.IsNullOrEmpty(data))
            {
                return data;
            }

            var vault = new PasswordVault();
            PasswordCredential cred = null;

            try
            {
                // Retrieve throws when no credential exists for this resource and user, so the
                // catch creates and stores one on first use.
                cred = vault.Retrieve("NoAResource", "NoAUser");
            }
            catch
            {
                cred = new PasswordCredential
               ("NoAResource", "NoAUser", GenerateKey());

                vault.Add(cred);
            }

            // The tag is added to the plaintext before encryption, so Decrypt can only check it
            // after decrypting.
            data = AttachVerificationHash(data, cred.Password);

            try
            {
                var algorithm =
                SymmetricKeyAlgorithmProvider.OpenAlgorithm(EncryptionAlgorithmName);

                IBuffer pass = null;

                pass = CryptographicBuffer.ConvertStringToBinary(
                    cred.Password, BinaryStringEncoding.Utf8);

                // The UTF-8 bytes of the password string are the raw AES key; the 32 ASCII
                // characters from GenerateKey give 32 bytes, an AES-256 key.
                var key = algorithm.CreateSymmetricKey(pass);

                var iv = CryptographicBuffer.GenerateRandom(algorithm.BlockLength);

                var buff = CryptographicBuffer.ConvertStringToBinary(
                                                data, BinaryStringEncoding.Utf8);

                var encrypted = CryptographicEngine.Encrypt(key, buff, iv);

                var output = WindowsRuntimeBuffer.Create((int)(encrypted.Length + iv.Length));

                // The output is laid out as the IV first, then the ciphertext, and Decrypt splits
                // it at BlockLength.
                iv.CopyTo(output);
                encrypted.CopyTo(0, output, (uint)iv.Length, (uint)encrypted.Length);

                // Create only reserves capacity, so Length is set here to make the Base64 encoding
                // include every IV and ciphertext byte.
                output.Length = (uint)encrypted.Length + iv.Length;

                result = CryptographicBuffer.EncodeToBase64String(output);
            }
            catch
            {
                //Failed encrypting
                result = data;
            }

            return result;
        }

        internal static string Decrypt(string data)
        {
            string ret;
            
            if (String.IsNullOrEmpty(data))
            {
                return data;
            }
            
            try
            {

                var algorithm =
                    SymmetricKeyAlgorithmProvider.OpenAlgorithm(EncryptionAlgorithmName);

                IBuffer ivBuffer = null;
                IBuffer encryptedBuffer = null;
                IBuffer decryptedBuffer = null;

                var vault = new PasswordVault();

                // Retrieve throws if no key was ever stored, and the catch then returns an empty
                // string.
                var cred = vault.Retrieve("NoAResource", "NoAUser");

                var key = algorithm.CreateSymmetricKey(
                                CryptographicBuffer.ConvertStringToBinary(cred.Password,
                                                            BinaryStringEncoding.Utf8));

                // Example with 16-byte blocks: a 48-byte decoded buffer gives bytes 0 to 15 as the
                // IV and the remaining 32 bytes as ciphertext. Bad Base64, or input shorter than
                // one block, throws and ends in the catch.
                var buff = CryptographicBuffer.DecodeFromBase64String(data);

                ivBuffer = WindowsRuntimeBuffer.Create((int)algorithm.BlockLength);

                buff.CopyTo(0, ivBuffer, 0, algorithm.BlockLength);
                ivBuffer.Length = algorithm.BlockLength;

                encryptedBuffer = WindowsRuntimeBuffer.Create((int)(buff.Length - algorithm.BlockLength));

                buff.CopyTo(algorithm.BlockLength, encryptedBuffer, 0, buff.Length - algorithm.BlockLength);
                encryptedBuffer.Length = buff.Length - algorithm.BlockLength;

                decryptedBuffer = CryptographicEngine.Decrypt(key, encryptedBuffer, ivBuffer);

                byte[] unBuff = decryptedBuffer.ToArray();
                ret = DetachVerificationHash(Encoding.UTF8.GetString(unBuff, 0, unBuff.Length), cred.Password);
            }
            catch
            {
                // Any failure, such as a wrong key or bad padding, returns an empty string instead
                // of throwing.
                ret = string.Empty;
            }

            return ret;
        }

        private static string AttachVerificationHash(string data, string key)
        {
            // Appends the first 20 Base64 characters of the HMAC of data, keyed by key.
            return data + CryptographicBuffer.EncodeToBase64String(GenerateHash(data, key)).Substring(0, 20);
        }

        private static string DetachVerificationHash(string data, string key)
        {
            // The last 20 characters are taken as the tag; input shorter than 20 characters
            // throws, and Decrypt turns that into an empty string. A tag that does not match also
            // gives an empty string.
            var hash = data.Substring(data.Length - 20);
            var mainData = data.Substring(0, data.Length - 20);

            if (hash == CryptographicBuffer.EncodeToBase64String(GenerateHash(mainData, key)).Substring(0, 20))
            {
                return mainData;
            }

            return string.Empty;
        }

        private static IBuffer GenerateHash(string data, string key)
        {
            // Returns the raw HMAC-SHA1 of the UTF-8 bytes of data, keyed by the UTF-8 bytes of
            // key.
            var algo = MacAlgorithmProvider.OpenAlgorithm(HashingAlg);
            var platformKey = CryptographicBuffer.ConvertStringToBinary(key, BinaryStringEncoding.Utf8);
            var macKey = algo.CreateKey(platformKey);

            return CryptographicEngine.Sign(macKey, CryptographicBuffer.ConvertStringToBinary(data, BinaryStringEncoding.Utf8));
        }

        private static string GenerateKey()
        {
            // Takes a package-specific hardware token and hashes its Base64 form with a random
            // GUID as the HMAC key; the 28-character Base64 result plus the GUID text is cut to
            // its first 32 characters.
            var deviceId = Windows.System.Profile.HardwareIdentification.GetPackageSpecificToken(Guid.NewGuid().ToByteArray().AsBuffer()).Id.ToArray();
            return
            (CryptographicBuffer.EncodeToBase64String(GenerateHash(CryptographicBuffer.EncodeToBase64String(deviceId.AsBuffer()),
            Guid.NewGuid().ToString())) + new Guid().ToString()).Substring(0, 32);
        }
        #endregion
    }
}

// Stand-in for Windows.Security.Cryptography.Core.SymmetricKeyAlgorithmProvider (Windows Runtime):
// AES in CBC or ECB mode, with or without PKCS#7 padding; hands on to System.Security.Cryptography.Aes.
using System;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Security.Cryptography;
using Windows.Storage.Streams;

namespace Windows.Security.Cryptography.Core
{
    public sealed class SymmetricKeyAlgorithmProvider
    {
        private readonly CipherMode mode;
        private readonly PaddingMode padding;

        private SymmetricKeyAlgorithmProvider(string name, CipherMode mode, PaddingMode padding)
        {
            this.AlgorithmName = name;
            this.mode = mode;
            this.padding = padding;
        }

        public string AlgorithmName { get; private set; }

        public uint BlockLength
        {
            get { return 16; }
        }

        public static SymmetricKeyAlgorithmProvider OpenAlgorithm(string algorithm)
        {
            string name = (algorithm ?? string.Empty).ToUpperInvariant();
            switch (name)
            {
                case "AES_CBC":
                    return new SymmetricKeyAlgorithmProvider(name, CipherMode.CBC, PaddingMode.None);
                case "AES_CBC_PKCS7":
                    return new SymmetricKeyAlgorithmProvider(name, CipherMode.CBC, PaddingMode.PKCS7);
                case "AES_ECB":
                    return new SymmetricKeyAlgorithmProvider(name, CipherMode.ECB, PaddingMode.None);
                case "AES_ECB_PKCS7":
                    return new SymmetricKeyAlgorithmProvider(name, CipherMode.ECB, PaddingMode.PKCS7);
                default:
                    throw new ArgumentException("Unknown symmetric algorithm: " + algorithm, "algorithm");
            }
        }

        public CryptographicKey CreateSymmetricKey(IBuffer keyMaterial)
        {
            var key = keyMaterial.ToArray();
            if (key.Length != 16 && key.Length != 24 && key.Length != 32)
            {
                throw new ArgumentException("An AES key must be 16, 24 or 32 bytes.", "keyMaterial");
            }

            return new CryptographicKey(key, null, this.Cipher);
        }

        private byte[] Cipher(byte[] key, byte[] data, byte[] iv, bool encrypt)
        {
            using (var aes = Aes.Create())
            {
                aes.Key = key;
                if (this.mode == CipherMode.ECB)
                {
                    return encrypt ? aes.EncryptEcb(data, this.padding) : aes.DecryptEcb(data, this.padding);
                }

                if (iv == null || iv.Length != 16)
                {
                    throw new ArgumentException("CBC mode needs a 16-byte initialization vector.", "iv");
                }

                return encrypt ? aes.EncryptCbc(data, iv, this.padding) : aes.DecryptCbc(data, iv, this.padding);
            }
        }
    }
}

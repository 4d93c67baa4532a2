// Stand-in for Windows.Security.Cryptography.Core.CryptographicKey (Windows Runtime): key bytes and
// the operation of the provider that made it.
using System;

namespace Windows.Security.Cryptography.Core
{
    public sealed class CryptographicKey
    {
        private readonly byte[] material;
        private readonly Func<byte[], byte[], byte[]> mac;
        private readonly Func<byte[], byte[], byte[], bool, byte[]> cipher;

        internal CryptographicKey(byte[] material, Func<byte[], byte[], byte[]> mac, Func<byte[], byte[], byte[], bool, byte[]> cipher)
        {
            this.material = material;
            this.mac = mac;
            this.cipher = cipher;
        }

        public uint KeySize
        {
            get { return (uint)this.material.Length * 8; }
        }

        internal byte[] Sign(byte[] data)
        {
            if (this.mac == null)
            {
                throw new ArgumentException("The key is not a MAC key.");
            }

            return this.mac(this.material, data);
        }

        internal byte[] Cipher(byte[] data, byte[] iv, bool encrypt)
        {
            if (this.cipher == null)
            {
                throw new ArgumentException("The key is not a symmetric encryption key.");
            }

            return this.cipher(this.material, data, iv, encrypt);
        }
    }
}

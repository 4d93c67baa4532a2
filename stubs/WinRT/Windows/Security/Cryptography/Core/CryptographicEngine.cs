// Stand-in for Windows.Security.Cryptography.Core.CryptographicEngine (Windows Runtime).
using System;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Storage.Streams;

namespace Windows.Security.Cryptography.Core
{
    public static class CryptographicEngine
    {
        public static IBuffer Encrypt(CryptographicKey key, IBuffer data, IBuffer iv)
        {
            return key.Cipher(data.ToArray(), iv == null ? null : iv.ToArray(), true).AsBuffer();
        }

        public static IBuffer Decrypt(CryptographicKey key, IBuffer data, IBuffer iv)
        {
            return key.Cipher(data.ToArray(), iv == null ? null : iv.ToArray(), false).AsBuffer();
        }

        public static IBuffer Sign(CryptographicKey key, IBuffer data)
        {
            return key.Sign(data.ToArray()).AsBuffer();
        }
    }
}

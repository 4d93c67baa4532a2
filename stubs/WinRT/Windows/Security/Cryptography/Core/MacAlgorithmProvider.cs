// Stand-in for Windows.Security.Cryptography.Core.MacAlgorithmProvider (Windows Runtime); hands on to
// System.Security.Cryptography's HMAC classes.
using System;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Security.Cryptography;
using Windows.Storage.Streams;

namespace Windows.Security.Cryptography.Core
{
    public sealed class MacAlgorithmProvider
    {
        private readonly Func<byte[], byte[], byte[]> mac;

        private MacAlgorithmProvider(string name, Func<byte[], byte[], byte[]> mac, uint length)
        {
            this.AlgorithmName = name;
            this.mac = mac;
            this.MacLength = length;
        }

        public string AlgorithmName { get; private set; }

        public uint MacLength { get; private set; }

        public static MacAlgorithmProvider OpenAlgorithm(string algorithm)
        {
            switch ((algorithm ?? string.Empty).ToUpperInvariant())
            {
                case "HMAC_MD5":
                    return new MacAlgorithmProvider("HMAC_MD5", HMACMD5.HashData, 16);
                case "HMAC_SHA1":
                    return new MacAlgorithmProvider("HMAC_SHA1", HMACSHA1.HashData, 20);
                case "HMAC_SHA256":
                    return new MacAlgorithmProvider("HMAC_SHA256", HMACSHA256.HashData, 32);
                case "HMAC_SHA384":
                    return new MacAlgorithmProvider("HMAC_SHA384", HMACSHA384.HashData, 48);
                case "HMAC_SHA512":
                    return new MacAlgorithmProvider("HMAC_SHA512", HMACSHA512.HashData, 64);
                default:
                    throw new ArgumentException("Unknown MAC algorithm: " + algorithm, "algorithm");
            }
        }

        public CryptographicKey CreateKey(IBuffer keyMaterial)
        {
            return new CryptographicKey(keyMaterial.ToArray(), this.mac, null);
        }
    }
}

// Stand-in for Windows.Security.Cryptography.Core.HashAlgorithmProvider (Windows Runtime); hands on
// to System.Security.Cryptography.
using System;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Security.Cryptography;
using Windows.Storage.Streams;

namespace Windows.Security.Cryptography.Core
{
    public sealed class HashAlgorithmProvider
    {
        private readonly Func<byte[], byte[]> hash;

        private HashAlgorithmProvider(string name, Func<byte[], byte[]> hash, uint length)
        {
            this.AlgorithmName = name;
            this.hash = hash;
            this.HashLength = length;
        }

        public string AlgorithmName { get; private set; }

        public uint HashLength { get; private set; }

        public static HashAlgorithmProvider OpenAlgorithm(string algorithm)
        {
            switch ((algorithm ?? string.Empty).ToUpperInvariant())
            {
                case "MD5":
                    return new HashAlgorithmProvider("MD5", MD5.HashData, 16);
                case "SHA1":
                    return new HashAlgorithmProvider("SHA1", SHA1.HashData, 20);
                case "SHA256":
                    return new HashAlgorithmProvider("SHA256", SHA256.HashData, 32);
                case "SHA384":
                    return new HashAlgorithmProvider("SHA384", SHA384.HashData, 48);
                case "SHA512":
                    return new HashAlgorithmProvider("SHA512", SHA512.HashData, 64);
                default:
                    throw new ArgumentException("Unknown hash algorithm: " + algorithm, "algorithm");
            }
        }

        public IBuffer HashData(IBuffer data)
        {
            return this.hash(data.ToArray()).AsBuffer();
        }
    }
}

// Stand-in for Windows.Security.Cryptography.DataProtection.DataProtectionProvider (Windows Runtime):
// protects data with AES-GCM under a key kept for this user in Credentials/protection.key under the
// stand-in's data folder (see ApplicationData).
using System;
using System.IO;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Storage;
using Windows.Storage.Streams;

namespace Windows.Security.Cryptography.DataProtection
{
    public sealed class DataProtectionProvider
    {
        private const int NonceSize = 12;
        private const int TagSize = 16;
        private static readonly object KeyLock = new object();

        public DataProtectionProvider()
        {
        }

        public DataProtectionProvider(string protectionDescriptor)
        {
            this.ProtectionDescriptor = protectionDescriptor;
        }

        /// <summary>Who may unprotect ("LOCAL=user"); this stand-in always protects for the current user.</summary>
        public string ProtectionDescriptor { get; private set; }

        public IAsyncOperation<IBuffer> ProtectAsync(IBuffer data)
        {
            var plain = data.ToArray();
            return AsyncInfo.Run(token => Task.FromResult(Protect(plain).AsBuffer()));
        }

        public IAsyncAction ProtectStreamAsync(IInputStream src, IOutputStream dest)
        {
            return AsyncInfo.Run(async token =>
            {
                var plain = await ReadAll(src);
                await dest.WriteAsync(Protect(plain).AsBuffer()).AsTask(token);
                await dest.FlushAsync().AsTask(token);
            });
        }

        public IAsyncAction UnprotectStreamAsync(IInputStream src, IOutputStream dest)
        {
            return AsyncInfo.Run(async token =>
            {
                var sealedData = await ReadAll(src);
                await dest.WriteAsync(Unprotect(sealedData).AsBuffer()).AsTask(token);
                await dest.FlushAsync().AsTask(token);
            });
        }

        private static async Task<byte[]> ReadAll(IInputStream src)
        {
            var all = new MemoryStream();
            while (true)
            {
                var chunk = await src.ReadAsync(new Windows.Storage.Streams.Buffer(65536), 65536, InputStreamOptions.Partial);
                if (chunk.Length == 0)
                {
                    return all.ToArray();
                }

                var bytes = chunk.ToArray();
                all.Write(bytes, 0, bytes.Length);
            }
        }

        private static byte[] Protect(byte[] plain)
        {
            var nonce = RandomNumberGenerator.GetBytes(NonceSize);
            var cipher = new byte[plain.Length];
            var tag = new byte[TagSize];
            using (var aes = new AesGcm(Key(), TagSize))
            {
                aes.Encrypt(nonce, plain, cipher, tag);
            }

            var result = new byte[NonceSize + TagSize + cipher.Length];
            nonce.CopyTo(result, 0);
            tag.CopyTo(result, NonceSize);
            cipher.CopyTo(result, NonceSize + TagSize);
            return result;
        }

        private static byte[] Unprotect(byte[] sealedData)
        {
            if (sealedData.Length < NonceSize + TagSize)
            {
                throw new CryptographicException("The data is not protected data.");
            }

            var plain = new byte[sealedData.Length - NonceSize - TagSize];
            using (var aes = new AesGcm(Key(), TagSize))
            {
                aes.Decrypt(
                    new ReadOnlySpan<byte>(sealedData, 0, NonceSize),
                    new ReadOnlySpan<byte>(sealedData, NonceSize + TagSize, plain.Length),
                    new ReadOnlySpan<byte>(sealedData, NonceSize, TagSize),
                    plain);
            }

            return plain;
        }

        private static byte[] Key()
        {
            lock (KeyLock)
            {
                string path = Path.Combine(ApplicationData.Current.RootPath, "Credentials", "protection.key");
                if (File.Exists(path))
                {
                    return File.ReadAllBytes(path);
                }

                Directory.CreateDirectory(Path.GetDirectoryName(path));
                var key = RandomNumberGenerator.GetBytes(32);
                File.WriteAllBytes(path, key);
                return key;
            }
        }
    }
}

/*
 * Encrypts and decrypts content with the Windows data protection API, using the "LOCAL=user"
 * descriptor so protection is tied to the current user on this machine. Two methods stream
 * protected bytes to or from a storage file, and two work on in-memory streams. Each call builds
 * its own provider, so no state is kept between calls and calls can come in any order.
 */
namespace Nokia.Entertainment.Music.Client.Models.Cryptography
{
    using Nokia.Entertainment.Music.Client.Logging;
    using System;
    using System.IO;
    using System.Runtime.InteropServices.WindowsRuntime;
    using System.Threading.Tasks;
    using Windows.Security.Cryptography;
    using Windows.Security.Cryptography.DataProtection;
    using Windows.Storage;
    using Windows.Storage.Streams;

    internal sealed class LocalUserCryptoProvider : ICryptoProvider
    {
        public async Task<IStorageFile> EncryptToFileAsync(IStorageFile storageFile, IInputStream source)
        {
            // The descriptor fixes who can unprotect the result; the decrypt methods here build
            // their providers with the same descriptor.
            var provider = new DataProtectionProvider("LOCAL=user");

            using (var stream = await storageFile.OpenAsync(FileAccessMode.ReadWrite))
            {
                Logger.Debug(this, "Encrypting File : " + storageFile.Name);
                // Protected bytes are streamed from source straight into the open file stream, and
                // the using block disposes that stream once protection finishes.
                await provider.ProtectStreamAsync(source, stream);
            }

            return storageFile;
        }

        public async Task<InMemoryRandomAccessStream> DecryptToRandomAccessStreamAsync(IStorageFile storageFile)
        {
            var input = await storageFile.OpenSequentialReadAsync();

            using (input)
            {
                var provider = new DataProtectionProvider("LOCAL=user");

                var inMemoryRandomAccessStream = new InMemoryRandomAccessStream();
                // Decrypted output is written from offset 0 of a new in-memory stream, which is
                // returned undisposed for the caller to use.
                var memoryStream = inMemoryRandomAccessStream.GetOutputStreamAt(0);
                await provider.UnprotectStreamAsync(input, memoryStream);
                await memoryStream.FlushAsync();

                return inMemoryRandomAccessStream;
            }
        }

        public async Task<Stream> EncryptStreamAsync(MemoryStream inputStream)
        {
            var provider = new DataProtectionProvider("LOCAL=user");

            var memoryStream = new InMemoryRandomAccessStream();
            // The buffer wraps the MemoryStream's contents, so the data is protected in a single
            // call rather than streamed.
            IBuffer buffer = inputStream.GetWindowsRuntimeBuffer();
            var encryptedBuffer = await provider.ProtectAsync(buffer);
            await memoryStream.WriteAsync(encryptedBuffer);
            await memoryStream.FlushAsync();
            return memoryStream.AsStream();
        }

        public async Task<Stream> DecryptStreamAsync(MemoryStream inputStream)
        {
            var provider = new DataProtectionProvider("LOCAL=user");

            var memoryStream = new InMemoryRandomAccessStream();
            await provider.UnprotectStreamAsync(inputStream.AsInputStream(), memoryStream.GetOutputStreamAt(0));
            await memoryStream.FlushAsync();

            return memoryStream.AsStream();
        }
    }
}

using Nokia.Entertainment.Music.Client.Logging;
using System;
using System.IO;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using Windows.Security.Cryptography;
using Windows.Security.Cryptography.DataProtection;
using Windows.Storage;
using Windows.Storage.Streams;

namespace Nokia.Entertainment.Music.Client.Models.Cryptography
{
    internal interface ICryptoProvider
    {
        Task<IStorageFile> EncryptToFileAsync(IStorageFile storageFile, IInputStream source);
        Task<InMemoryRandomAccessStream> DecryptToRandomAccessStreamAsync(IStorageFile storageFile);
        Task<Stream> EncryptStreamAsync(MemoryStream inputStream);
        Task<Stream> DecryptStreamAsync(MemoryStream inputStream);
    }
}

// Stand-in for System.IO.WindowsRuntimeStorageExtensions (.NET for Windows Runtime): .NET streams
// over storage files.
using System.Threading.Tasks;
using Windows.Storage;

namespace System.IO
{
    public static class WindowsRuntimeStorageExtensions
    {
        public static Task<Stream> OpenStreamForReadAsync(this IStorageFile windowsRuntimeFile)
        {
            return Task.FromResult<Stream>(new FileStream(StorageFile.PathOf(windowsRuntimeFile), FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete));
        }

        public static Task<Stream> OpenStreamForWriteAsync(this IStorageFile windowsRuntimeFile)
        {
            return Task.FromResult<Stream>(new FileStream(StorageFile.PathOf(windowsRuntimeFile), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite | FileShare.Delete));
        }

        public static Task<Stream> OpenStreamForReadAsync(this IStorageFolder rootDirectory, string relativePath)
        {
            return Task.FromResult<Stream>(new FileStream(StorageFolder.Resolve(rootDirectory, relativePath), FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete));
        }

        public static async Task<Stream> OpenStreamForWriteAsync(this IStorageFolder rootDirectory, string relativePath, CreationCollisionOption creationCollisionOption)
        {
            var file = await rootDirectory.CreateFileAsync(relativePath, creationCollisionOption);
            return await OpenStreamForWriteAsync(file);
        }
    }
}

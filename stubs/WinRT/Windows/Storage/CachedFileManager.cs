// Stand-in for Windows.Storage.CachedFileManager (Windows Runtime): files here are plain local files,
// so deferring and completing updates has nothing to hold back.
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Storage.Provider;

namespace Windows.Storage
{
    public static class CachedFileManager
    {
        public static void DeferUpdates(IStorageFile file)
        {
        }

        public static IAsyncOperation<FileUpdateStatus> CompleteUpdatesAsync(IStorageFile file)
        {
            return AsyncInfo.Run(token => Task.FromResult(FileUpdateStatus.Complete));
        }
    }
}

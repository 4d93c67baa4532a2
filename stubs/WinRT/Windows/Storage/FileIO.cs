// Stand-in for Windows.Storage.FileIO (Windows Runtime): whole-file helpers.
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Storage.Streams;

namespace Windows.Storage
{
    public static class FileIO
    {
        public static IAsyncAction AppendLinesAsync(IStorageFile file, IEnumerable<string> lines)
        {
            string path = StorageFile.PathOf(file);
            return AsyncInfo.Run(token => File.AppendAllLinesAsync(path, lines, token));
        }

        public static IAsyncAction WriteBufferAsync(IStorageFile file, IBuffer buffer)
        {
            string path = StorageFile.PathOf(file);
            var bytes = buffer.ToArray();
            return AsyncInfo.Run(token => File.WriteAllBytesAsync(path, bytes, token));
        }
    }
}

// Stand-in for Windows.Storage.Streams.RandomAccessStream (Windows Runtime): stream copy helpers.
using System;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;

namespace Windows.Storage.Streams
{
    public static class RandomAccessStream
    {
        private const uint Chunk = 64 * 1024;

        public static IAsyncOperationWithProgress<ulong, ulong> CopyAsync(IInputStream source, IOutputStream destination)
        {
            return Copy(source, destination, false);
        }

        public static IAsyncOperationWithProgress<ulong, ulong> CopyAndCloseAsync(IInputStream source, IOutputStream destination)
        {
            return Copy(source, destination, true);
        }

        private static IAsyncOperationWithProgress<ulong, ulong> Copy(IInputStream source, IOutputStream destination, bool close)
        {
            return AsyncInfo.Run<ulong, ulong>(async (token, progress) =>
            {
                ulong total = 0;
                try
                {
                    while (true)
                    {
                        var read = await source.ReadAsync(new Buffer(Chunk), Chunk, InputStreamOptions.Partial).AsTask(token);
                        if (read.Length == 0)
                        {
                            break;
                        }

                        await destination.WriteAsync(read).AsTask(token);
                        total += read.Length;
                        progress.Report(total);
                    }

                    await destination.FlushAsync().AsTask(token);
                }
                finally
                {
                    if (close)
                    {
                        source.Dispose();
                        destination.Dispose();
                    }
                }

                return total;
            });
        }
    }
}

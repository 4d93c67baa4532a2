// Stand-in for Windows.Storage.Streams.IInputStream (Windows Runtime).
using System;
using Windows.Foundation;

namespace Windows.Storage.Streams
{
    public interface IInputStream : IDisposable
    {
        IAsyncOperationWithProgress<IBuffer, uint> ReadAsync(IBuffer buffer, uint count, InputStreamOptions options);
    }
}

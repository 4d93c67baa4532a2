// Stand-in for Windows.Storage.Streams.IRandomAccessStreamReference (Windows Runtime).
using Windows.Foundation;

namespace Windows.Storage.Streams
{
    public interface IRandomAccessStreamReference
    {
        IAsyncOperation<IRandomAccessStreamWithContentType> OpenReadAsync();
    }
}

// Stand-in for Windows.Storage.Streams.IInputStreamReference (Windows Runtime).
using Windows.Foundation;

namespace Windows.Storage.Streams
{
    public interface IInputStreamReference
    {
        IAsyncOperation<IInputStream> OpenSequentialReadAsync();
    }
}

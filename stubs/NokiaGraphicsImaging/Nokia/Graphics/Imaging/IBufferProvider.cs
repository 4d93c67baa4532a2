// Stand-in for Nokia.Graphics.Imaging.IBufferProvider (imaging SDK): gives encoded image data when asked.
using Windows.Foundation;
using Windows.Storage.Streams;

namespace Nokia.Graphics.Imaging
{
    public interface IBufferProvider
    {
        IAsyncOperation<IBuffer> GetAsync();
    }
}

// Stand-in for Nokia.Graphics.Imaging.ICustomImageSource (imaging SDK): an app's image source, writing pixels.
using Windows.Foundation;
using Windows.Storage.Streams;

namespace Nokia.Graphics.Imaging
{
    public interface ICustomImageSource
    {
        IAsyncAction LoadAsync();

        IBuffer ProvideBuffer(Size imageSize);

        void Process(Rect rect);
    }
}

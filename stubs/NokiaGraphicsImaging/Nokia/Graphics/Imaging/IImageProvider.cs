// Stand-in for Nokia.Graphics.Imaging.IImageProvider (imaging SDK): something that gives an image.
using Windows.Foundation;

namespace Nokia.Graphics.Imaging
{
    public interface IImageProvider
    {
        IAsyncAction PreloadAsync();

        IAsyncOperation<ImageProviderInfo> GetInfoAsync();

        bool Lock(RenderRequest renderRequest);

        IAsyncOperation<Bitmap> GetBitmapAsync(Bitmap bitmap, OutputOption outputOption);
    }
}

// Stand-in for Nokia.Graphics.Imaging.ImageProviderInfo (imaging SDK): what an image source tells of its image.
using Windows.Foundation;

namespace Nokia.Graphics.Imaging
{
    public sealed class ImageProviderInfo
    {
        public ImageProviderInfo(Size imageSize)
        {
            ImageSize = imageSize;
        }

        public Size ImageSize { get; private set; }
    }
}

// Stand-in for Silverlight's System.Windows.Media.Imaging.BitmapSource.
using System.IO;

namespace System.Windows.Media.Imaging
{
    public abstract class BitmapSource : ImageSource
    {
        public int PixelWidth { get; protected set; }

        public int PixelHeight { get; protected set; }

        public void SetSource(Stream streamSource)
        {
            if (streamSource == null) throw new ArgumentNullException(nameof(streamSource));
            StandIn.Xaml.Core.ImageSize.Read(streamSource, out int width, out int height);
            PixelWidth = width;
            PixelHeight = height;
        }
    }
}

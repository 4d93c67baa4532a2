// Stand-in for Windows.UI.Xaml.Media.Imaging.BitmapSource. (Windows Runtime)
using System;
using System.IO;

namespace Windows.UI.Xaml.Media.Imaging
{
    public abstract class BitmapSource : ImageSource
    {
        public int PixelWidth { get; protected set; }

        public int PixelHeight { get; protected set; }

        /// <summary>Windows Runtime form: reads the picture from the stream (from its current position).</summary>
        public void SetSource(global::Windows.Storage.Streams.IRandomAccessStream streamSource)
        {
            if (streamSource == null) throw new ArgumentNullException(nameof(streamSource));
            SetSource(global::System.IO.WindowsRuntimeStreamExtensions.AsStreamForRead(streamSource));
        }

        public void SetSource(Stream streamSource)
        {
            if (streamSource == null) throw new ArgumentNullException(nameof(streamSource));
            StandIn.Xaml.Core.ImageSize.Read(streamSource, out int width, out int height);
            PixelWidth = width;
            PixelHeight = height;
        }
    }
}

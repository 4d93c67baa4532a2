// Stand-in for System.Windows.Media.Imaging.WriteableBitmap (Silverlight): an ARGB pixel buffer the size of its source
// (no decoding: a source without pixels gives an empty buffer).
namespace System.Windows.Media.Imaging
{
    public sealed class WriteableBitmap : BitmapSource
    {
        public WriteableBitmap(int pixelWidth, int pixelHeight)
        {
            PixelWidth = pixelWidth;
            PixelHeight = pixelHeight;
            Pixels = new int[pixelWidth * pixelHeight];
        }

        public WriteableBitmap(BitmapSource source)
            : this(source == null ? 0 : source.PixelWidth, source == null ? 0 : source.PixelHeight)
        {
        }

        /// <summary>A bitmap the size of the element (its set or screen size); the stand-in draws nothing into it.</summary>
        public WriteableBitmap(UIElement element, Transform transform)
            : this(SizeOf(element, true), SizeOf(element, false))
        {
        }

        public int[] Pixels { get; private set; }

        private static int SizeOf(UIElement element, bool width)
        {
            var framework = element as FrameworkElement;
            if (framework == null) return 0;
            return (int)Math.Max(0, Math.Round(width ? framework.ActualWidth : framework.ActualHeight));
        }

        public void Invalidate()
        {
        }
    }
}

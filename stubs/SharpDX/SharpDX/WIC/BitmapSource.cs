// Stand-in for SharpDX.WIC.BitmapSource (SharpDX.Direct2D1): pixels that can be drawn, converted or encoded.
using SkiaSharp;

namespace SharpDX.WIC
{
    public class BitmapSource : ComObject
    {
        internal BitmapSource(SKBitmap pixels)
        {
            this.Pixels = pixels;
        }

        internal SKBitmap Pixels { get; set; }

        protected override void Release()
        {
            if (this.Pixels != null)
            {
                this.Pixels.Dispose();
            }
        }
    }
}

// Stand-in for SharpDX.WIC.Bitmap (SharpDX.Direct2D1): a new bitmap of the size and pixel format given, all
// pixels zero.
using System;
using SkiaSharp;

namespace SharpDX.WIC
{
    public class Bitmap : BitmapSource
    {
        public Bitmap(ImagingFactory factory, int width, int height, Guid pixelFormat, BitmapCreateCacheOption option)
            : base(new SKBitmap(PixelFormat.ImageInfo(pixelFormat, width, height)))
        {
            this.Pixels.Erase(SKColors.Transparent);
        }
    }
}

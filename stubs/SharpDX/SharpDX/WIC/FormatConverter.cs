// Stand-in for SharpDX.WIC.FormatConverter (SharpDX.Direct2D1): a copy of a bitmap source in another pixel format.
using System;
using SkiaSharp;

namespace SharpDX.WIC
{
    public class FormatConverter : BitmapSource
    {
        public FormatConverter(ImagingFactory factory)
            : base(null)
        {
        }

        /// <summary>
        /// Converts the source's pixels to the format given. Dithering, palette and alpha threshold only matter for
        /// indexed formats; the 32-bit formats converted to here have no palette.
        /// </summary>
        public void Initialize(BitmapSource source, Guid destinationFormat, BitmapDitherType dither, object palette, double alphaThresholdPercent, BitmapPaletteType paletteTranslate)
        {
            var converted = new SKBitmap(PixelFormat.ImageInfo(destinationFormat, source.Pixels.Width, source.Pixels.Height));
            if (!source.Pixels.ScalePixels(converted, new SKSamplingOptions(SKFilterMode.Nearest)))
            {
                converted.Dispose();
                throw new InvalidOperationException("The bitmap could not be converted to pixel format " + destinationFormat + ".");
            }

            this.Release();
            this.Pixels = converted;
        }
    }
}

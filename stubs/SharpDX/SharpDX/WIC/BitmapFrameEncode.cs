// Stand-in for SharpDX.WIC.BitmapFrameEncode (SharpDX.Direct2D1): one frame of an encoder: its size, pixel format
// and pixels (copied from a source), encoded as PNG when committed.
using System;
using SkiaSharp;

namespace SharpDX.WIC
{
    public class BitmapFrameEncode : ComObject
    {
        private readonly PngBitmapEncoder encoder;
        private int width;
        private int height;
        private Guid pixelFormat = PixelFormat.FormatDontCare;
        private SKBitmap pixels;
        private bool initialized;

        public BitmapFrameEncode(PngBitmapEncoder encoder)
        {
            this.encoder = encoder;
        }

        /// <summary>Readies the frame for writing; the stand-in's PNG frames take no encoder options.</summary>
        public void Initialize()
        {
            this.initialized = true;
        }

        public void SetSize(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>Asks for the format the pixels are written in; FormatDontCare keeps the source's.</summary>
        public void SetPixelFormat(ref Guid pixelFormat)
        {
            this.pixelFormat = pixelFormat;
        }

        /// <summary>Copies the source's pixels, scaled to the frame's size and converted to its pixel format.</summary>
        public void WriteSource(BitmapSource bitmapSource)
        {
            if (!this.initialized)
            {
                throw new InvalidOperationException("The frame was not initialised.");
            }

            SKBitmap source = bitmapSource.Pixels;
            int w = this.width > 0 ? this.width : source.Width;
            int h = this.height > 0 ? this.height : source.Height;
            SKImageInfo info = this.pixelFormat == PixelFormat.FormatDontCare ? source.Info.WithSize(w, h) : PixelFormat.ImageInfo(this.pixelFormat, w, h);
            this.pixels = new SKBitmap(info);
            source.ScalePixels(this.pixels, new SKSamplingOptions(SKFilterMode.Linear));
        }

        public void Commit()
        {
            if (this.pixels == null)
            {
                throw new InvalidOperationException("No source was written to the frame.");
            }

            using (SKData png = this.pixels.Encode(SKEncodedImageFormat.Png, 100))
            {
                this.encoder.Frame = png.ToArray();
            }
        }

        protected override void Release()
        {
            if (this.pixels != null)
            {
                this.pixels.Dispose();
            }
        }
    }
}

// Stand-in for SharpDX.WIC.BitmapDecoder (SharpDX.Direct2D1): decodes a picture (PNG, JPEG, GIF, BMP, ...) with
// SkiaSharp; the stand-in decodes its first frame at once.
using System;
using System.IO;
using SharpDX.IO;
using SkiaSharp;

namespace SharpDX.WIC
{
    public class BitmapDecoder : ComObject
    {
        private readonly SKBitmap frame;

        public BitmapDecoder(ImagingFactory factory, WICStream stream, DecodeOptions metadataOptions)
        {
            this.frame = Decode(stream);
        }

        public BitmapDecoder(ImagingFactory factory, string filename, DecodeOptions metadataOptions)
        {
            using (var file = new WICStream(factory, filename, NativeFileAccess.Read))
            {
                this.frame = Decode(file);
            }
        }

        public BitmapSource GetFrame(int index)
        {
            if (index != 0)
            {
                throw new ArgumentOutOfRangeException("index", "The stand-in decodes the first frame only.");
            }

            return new BitmapSource(this.frame);
        }

        protected override void Release()
        {
            this.frame.Dispose();
        }

        private static SKBitmap Decode(WICStream stream)
        {
            SKBitmap decoded = SKBitmap.Decode(stream.Stream);
            if (decoded == null)
            {
                throw new InvalidDataException("The stream holds no picture that can be decoded.");
            }

            return decoded;
        }
    }
}

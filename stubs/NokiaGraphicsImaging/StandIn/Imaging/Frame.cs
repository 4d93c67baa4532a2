// Part of the imaging SDK stand-in (no counterpart in the SDK): a decoded image as 32-bit pixels 0xAARRGGBB (the SDK's
// Bgra8888 in memory), converted to and from SkiaSharp bitmaps for the real work.
using System;
using System.Runtime.InteropServices;
using SkiaSharp;

namespace StandIn.Imaging
{
    public sealed class Frame
    {
        public Frame(int width, int height, uint[] pixels)
        {
            if (width <= 0 || height <= 0)
            {
                throw new ArgumentException("An image needs a size.");
            }

            Width = width;
            Height = height;
            Pixels = pixels ?? new uint[width * height];
        }

        public int Width { get; private set; }

        public int Height { get; private set; }

        public uint[] Pixels { get; private set; }

        public static Frame Decode(byte[] encoded)
        {
            using (var bitmap = SKBitmap.Decode(encoded))
            {
                if (bitmap == null)
                {
                    throw new ArgumentException("The data is no image this SDK reads.");
                }

                return FromSkBitmap(bitmap);
            }
        }

        public static Frame FromSkBitmap(SKBitmap bitmap)
        {
            using (var converted = new SKBitmap(new SKImageInfo(bitmap.Width, bitmap.Height, SKColorType.Bgra8888, SKAlphaType.Unpremul)))
            {
                using (var source = bitmap.PeekPixels())
                {
                    source.ReadPixels(converted.Info, converted.GetPixels(), converted.RowBytes);
                }
                var pixels = new uint[bitmap.Width * bitmap.Height];
                var bytes = converted.Bytes;
                Buffer.BlockCopy(bytes, 0, pixels, 0, Math.Min(bytes.Length, pixels.Length * 4));
                return new Frame(bitmap.Width, bitmap.Height, pixels);
            }
        }

        public SKBitmap ToSkBitmap()
        {
            var bitmap = new SKBitmap(new SKImageInfo(Width, Height, SKColorType.Bgra8888, SKAlphaType.Unpremul));
            var handle = GCHandle.Alloc(Pixels, GCHandleType.Pinned);
            try
            {
                Marshal.Copy(MemoryMarshal.AsBytes(Pixels.AsSpan()).ToArray(), 0, bitmap.GetPixels(), Pixels.Length * 4);
            }
            finally
            {
                handle.Free();
            }

            return bitmap;
        }

        public byte[] ToBytes()
        {
            return MemoryMarshal.AsBytes(Pixels.AsSpan()).ToArray();
        }

        public static Frame FromBytes(int width, int height, byte[] bytes)
        {
            var pixels = new uint[width * height];
            Buffer.BlockCopy(bytes, 0, pixels, 0, Math.Min(bytes.Length, pixels.Length * 4));
            return new Frame(width, height, pixels);
        }

        /// <summary>The image at another size (bilinear).</summary>
        public Frame Resized(int width, int height)
        {
            if (width == Width && height == Height)
            {
                return this;
            }

            using (var source = ToSkBitmap())
            using (var target = source.Resize(new SKImageInfo(width, height, SKColorType.Bgra8888, SKAlphaType.Unpremul), new SKSamplingOptions(SKFilterMode.Linear)))
            {
                return FromSkBitmap(target);
            }
        }

        public byte[] EncodeJpeg(int quality)
        {
            using (var bitmap = ToSkBitmap())
            using (var image = SKImage.FromBitmap(bitmap))
            using (var data = image.Encode(SKEncodedImageFormat.Jpeg, Math.Max(1, Math.Min(100, quality))))
            {
                return data.ToArray();
            }
        }
    }
}

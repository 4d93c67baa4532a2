// Stand-in for SharpDX.WIC.PixelFormat (SharpDX.Direct2D1): the ids of the pixel formats asked for. The ids are
// the stand-in's own; each maps to a SkiaSharp colour and alpha type.
using System;
using SkiaSharp;

namespace SharpDX.WIC
{
    public static class PixelFormat
    {
        /// <summary>Leaves the choice to the one that writes the pixels (an encoder keeps its source's format).</summary>
        public static readonly Guid FormatDontCare = Id(0);

        /// <summary>32 bits per pixel, blue-green-red, the fourth byte unused: no transparency.</summary>
        public static readonly Guid Format32bppBGR = Id(1);

        /// <summary>32 bits per pixel, red-green-blue-alpha, colours premultiplied by alpha.</summary>
        public static readonly Guid Format32bppPRGBA = Id(2);

        internal static SKImageInfo ImageInfo(Guid format, int width, int height)
        {
            if (format == Format32bppBGR)
            {
                return new SKImageInfo(width, height, SKColorType.Bgra8888, SKAlphaType.Opaque);
            }

            if (format == Format32bppPRGBA)
            {
                return new SKImageInfo(width, height, SKColorType.Rgba8888, SKAlphaType.Premul);
            }

            throw new NotSupportedException("Pixel format " + format + " is not one the stand-in knows.");
        }

        private static Guid Id(byte number)
        {
            return new Guid(0x5348_4458, 0, 0, 0, 0, 0, 0, 0, 0, 0, number);
        }
    }
}

using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using Windows.Foundation;
using System.Windows.Media.Imaging;
using Nokia.Graphics.Imaging;

namespace Nokia.InteropServices.WindowsRuntime
{
    /// <summary>
    /// Provides extension methods for WriteableBitmap.
    /// </summary>
    public static class WriteableBitmapExtensions
    {
        /// <summary>
        /// Returns an IReadableBitmap that provides access to this WriteableBitmap. Changes done to WriteableBitmap are seen through IReadableBitmap.
        /// </summary>
        /// <param name="writeableBitmap">WriteableBitmap from which to create IReadableBitmap.</param>
        /// <param name="cropArea">Optional crop area in pixels. Not applied.</param>
        public static Bitmap AsBitmap(
            this WriteableBitmap writeableBitmap, Rect cropArea = default(Rect))
        {
            return writeableBitmap.AsBitmap(ColorMode.Bgra8888, cropArea);
        }

        /// <summary>
        /// Stride assumes four bytes per pixel; for example a width of 640 gives 2560 bytes per
        /// row, and the product is cast without an overflow check.
        /// </summary>
        [SuppressMessage(Constants.MicrosoftGlobalSuppressions, Constants.AssumeImageSizeDoesNotExceedInt32MaxValue, Justification = Constants.AssumeImageSizeDoesNotExceedInt32MaxValue)]
        internal static Bitmap AsBitmap(
            this WriteableBitmap writeableBitmap, ColorMode colorMode, Rect cropArea = default(Rect))
        {
            // The crop area is accepted but never used; the full pixel size of the bitmap is
            // always taken.
            Size size = new Size(writeableBitmap.PixelWidth, writeableBitmap.PixelHeight);

            return new Bitmap(
                size,
                colorMode,
                (uint)(writeableBitmap.PixelWidth * 4),
                BufferFactory.CreateFromBuffer(writeableBitmap.Pixels.AsBuffer(), writeableBitmap.Dispatcher));
        }
    }
}

// Stand-in for System.Windows.Media.Imaging.Extensions (Windows Phone): SaveJpeg writes the bitmap's pixels to the
// stream (a plain dump: width, height, then the ARGB values; no JPEG encoder here).
using System.IO;

namespace System.Windows.Media.Imaging
{
    public static class Extensions
    {
        public static void SaveJpeg(this WriteableBitmap bitmap, Stream targetStream, int targetWidth, int targetHeight, int orientation, int quality)
        {
            var writer = new BinaryWriter(targetStream);
            writer.Write(targetWidth);
            writer.Write(targetHeight);
            foreach (int pixel in bitmap.Pixels)
            {
                writer.Write(pixel);
            }
            writer.Flush();
        }
    }
}

using System;
using System.IO;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using Nokia.Graphics.Imaging;
using SkiaSharp;
using Xunit;

namespace Libraries.Tests
{
    /// <summary>021: an image read from a stream, as the phone app's player background lays its dot overlay over the art.</summary>
    public class ImagingTests
    {
        [Fact]
        public async Task StreamImageSourceIsBlendedOverTheArt()
        {
            byte[] art = Png(8, 6, new SKColor(0, 0, 0));
            byte[] dots = Png(2, 2, new SKColor(255, 255, 255));
            var overlayStream = new MemoryStream(dots);

            using (var source = new BufferImageSource(art.AsBuffer()))
            using (var overlay = new StreamImageSource(overlayStream, ImageFormat.Undefined))
            using (var effect = new FilterEffect(source) { Filters = new IFilter[] { new BlendFilter(overlay) } })
            using (var renderer = new JpegRenderer(effect))
            {
                byte[] jpeg = (await renderer.RenderAsync()).ToArray();

                using (SKBitmap result = SKBitmap.Decode(jpeg))
                {
                    Assert.Equal(8, result.Width);
                    Assert.Equal(6, result.Height);
                    Assert.True(result.GetPixel(4, 3).Red > 240, "the overlay read from the stream covers the black art");
                }
            }
        }

        [Fact]
        public async Task HalfTransparentOverlayBlendsAtHalfStrength()
        {
            using (var source = new BufferImageSource(Png(4, 4, new SKColor(0, 0, 0)).AsBuffer()))
            using (var overlay = new BufferImageSource(Png(4, 4, new SKColor(255, 255, 255, 128)).AsBuffer()))
            using (var effect = new FilterEffect(source) { Filters = new IFilter[] { new BlendFilter(overlay) } })
            using (var renderer = new JpegRenderer(effect))
            using (SKBitmap result = SKBitmap.Decode((await renderer.RenderAsync()).ToArray()))
            {
                Assert.InRange(result.GetPixel(2, 2).Red, 120, 136);
            }
        }

        private static byte[] Png(int width, int height, SKColor colour)
        {
            using (var bitmap = new SKBitmap(width, height, SKColorType.Rgba8888, SKAlphaType.Unpremul))
            {
                bitmap.Erase(colour);
                using (SKData data = bitmap.Encode(SKEncodedImageFormat.Png, 100))
                {
                    return data.ToArray();
                }
            }
        }
    }
}

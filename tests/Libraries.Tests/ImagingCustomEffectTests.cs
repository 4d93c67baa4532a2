using System.Runtime.InteropServices.WindowsRuntime;
using System.Linq;
using Nokia.Graphics.Imaging;
using Windows.Foundation;
using Xunit;

namespace Libraries.Tests
{
    /// <summary>
    /// 021: a custom effect built on CustomEffectBase, called back as the imaging engine calls it (buffers, then Process).
    /// </summary>
    public class ImagingCustomEffectTests
    {
        [Fact]
        public void AnInPlaceEffectWritesIntoTheSourcePixels()
        {
            using (var source = new BufferImageSource(new byte[0].AsBuffer()))
            using (var effect = new WhiteEffect(source))
            {
                ICustomEffect engineSide = effect;
                var size = new Size(4, 4);
                engineSide.ProvideSourceBuffer(size);
                engineSide.ProvideTargetBuffer(size);
                engineSide.Process(new Rect(0, 0, 4, 4));

                Assert.True(effect.SourcePixels.All(p => p == 0xFFFFFFFF), "the in-place effect's output is in the source pixels");
            }
        }

        private sealed class WhiteEffect : CustomEffectBase
        {
            public WhiteEffect(IImageProvider source)
                : base(source, isInplace: true)
            {
            }

            public uint[] SourcePixels { get; private set; }

            protected override void OnProcess(PixelRegion sourcePixelRegion, PixelRegion targetPixelRegion)
            {
                SourcePixels = sourcePixelRegion.ImagePixels;
                targetPixelRegion.ForEachRow((startIndex, width, position) =>
                {
                    for (int x = 0; x < width; ++x)
                    {
                        targetPixelRegion.ImagePixels[startIndex + x] = 0xFFFFFFFF;
                    }
                });
            }
        }
    }
}

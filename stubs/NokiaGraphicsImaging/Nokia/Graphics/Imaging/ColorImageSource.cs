// Stand-in for Nokia.Graphics.Imaging.ColorImageSource (imaging SDK): an image of one colour.
using System;
using System.Threading.Tasks;
using StandIn.Imaging;
using Windows.Foundation;
using Windows.UI;

namespace Nokia.Graphics.Imaging
{
    public sealed class ColorImageSource : ImageProviderBase, IDisposable
    {
        public ColorImageSource(Size size, Color color)
        {
            Size = size;
            Color = color;
        }

        public Size Size { get; set; }

        public Color Color { get; set; }

        public override Task<Frame> RenderFrameAsync()
        {
            int width = Math.Max(1, (int)Size.Width);
            int height = Math.Max(1, (int)Size.Height);
            uint argb = ((uint)Color.A << 24) | ((uint)Color.R << 16) | ((uint)Color.G << 8) | Color.B;
            var pixels = new uint[width * height];
            for (int i = 0; i < pixels.Length; i++)
            {
                pixels[i] = argb;
            }

            return Task.FromResult(new Frame(width, height, pixels));
        }

        public void Dispose()
        {
        }
    }
}

// Stand-in for Nokia.Graphics.Imaging.BlendFilter (imaging SDK): another image laid over the source (stretched to it),
// by its alpha and the global alpha.
using System;
using System.Threading.Tasks;
using StandIn.Imaging;

namespace Nokia.Graphics.Imaging
{
    public sealed class BlendFilter : FilterBase
    {
        public BlendFilter()
        {
            GlobalAlpha = 1.0;
        }

        public BlendFilter(IImageProvider foregroundSource)
            : this(foregroundSource, BlendFunction.Normal, 1.0)
        {
        }

        public BlendFilter(IImageProvider foregroundSource, BlendFunction blendFunction, double globalAlpha)
        {
            ForegroundSource = foregroundSource;
            BlendFunction = blendFunction;
            GlobalAlpha = globalAlpha;
        }

        public IImageProvider ForegroundSource { get; set; }

        public BlendFunction BlendFunction { get; set; }

        public double GlobalAlpha { get; set; }

        public override async Task<Frame> ApplyAsync(Frame frame)
        {
            var foreground = (await Frames.RenderAsync(ForegroundSource).ConfigureAwait(false)).Resized(frame.Width, frame.Height);
            var result = new Frame(frame.Width, frame.Height, null);
            for (int i = 0; i < frame.Pixels.Length; i++)
            {
                uint b = frame.Pixels[i], f = foreground.Pixels[i];
                double alpha = (((f >> 24) & 0xff) / 255.0) * GlobalAlpha;
                result.Pixels[i] = (b & 0xff000000)
                    | ((uint)Mix((b >> 16) & 0xff, (f >> 16) & 0xff, alpha) << 16)
                    | ((uint)Mix((b >> 8) & 0xff, (f >> 8) & 0xff, alpha) << 8)
                    | (uint)Mix(b & 0xff, f & 0xff, alpha);
            }

            return result;
        }

        private int Mix(uint background, uint foreground, double alpha)
        {
            double blended;
            switch (BlendFunction)
            {
                case BlendFunction.Multiply:
                    blended = background * foreground / 255.0;
                    break;
                case BlendFunction.Add:
                    blended = Math.Min(255, background + foreground);
                    break;
                case BlendFunction.Screen:
                    blended = 255 - ((255 - background) * (255 - foreground) / 255.0);
                    break;
                default:
                    blended = foreground;
                    break;
            }

            return (int)Math.Round((background * (1 - alpha)) + (blended * alpha));
        }
    }
}

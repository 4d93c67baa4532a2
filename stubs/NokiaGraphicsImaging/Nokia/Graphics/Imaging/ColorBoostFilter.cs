// Stand-in for Nokia.Graphics.Imaging.ColorBoostFilter (imaging SDK): more saturated colours (gain 0 leaves the image,
// 1 doubles the distance of each colour from its grey).
using System;
using System.Threading.Tasks;
using StandIn.Imaging;

namespace Nokia.Graphics.Imaging
{
    public sealed class ColorBoostFilter : FilterBase
    {
        public ColorBoostFilter()
        {
        }

        public ColorBoostFilter(double gain)
        {
            Gain = gain;
        }

        public double Gain { get; set; }

        public override Task<Frame> ApplyAsync(Frame frame)
        {
            var result = new Frame(frame.Width, frame.Height, null);
            double factor = 1 + Gain;
            for (int i = 0; i < frame.Pixels.Length; i++)
            {
                uint p = frame.Pixels[i];
                double r = (p >> 16) & 0xff, g = (p >> 8) & 0xff, b = p & 0xff;
                double grey = (0.299 * r) + (0.587 * g) + (0.114 * b);
                result.Pixels[i] = (p & 0xff000000)
                    | ((uint)Clamp(grey + ((r - grey) * factor)) << 16)
                    | ((uint)Clamp(grey + ((g - grey) * factor)) << 8)
                    | (uint)Clamp(grey + ((b - grey) * factor));
            }

            return Task.FromResult(result);
        }

        private static int Clamp(double value)
        {
            return (int)Math.Max(0, Math.Min(255, Math.Round(value)));
        }
    }
}

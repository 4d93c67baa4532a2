// Stand-in for Nokia.Graphics.Imaging.BlurFilter (imaging SDK): a blur of the given kernel size (Gaussian, by Skia).
using System;
using System.Threading.Tasks;
using SkiaSharp;
using StandIn.Imaging;

namespace Nokia.Graphics.Imaging
{
    public sealed class BlurFilter : FilterBase
    {
        public BlurFilter()
            : this(1)
        {
        }

        public BlurFilter(int kernelSize)
        {
            KernelSize = kernelSize;
        }

        public int KernelSize { get; set; }

        public override Task<Frame> ApplyAsync(Frame frame)
        {
            if (KernelSize <= 0)
            {
                return Task.FromResult(frame);
            }

            return Task.Run(() =>
            {
                using (var source = frame.ToSkBitmap())
                using (var target = new SKBitmap(source.Info))
                using (var canvas = new SKCanvas(target))
                using (var paint = new SKPaint { ImageFilter = SKImageFilter.CreateBlur(KernelSize / 2f, KernelSize / 2f) })
                {
                    canvas.DrawBitmap(source, 0, 0, paint);
                    canvas.Flush();
                    return Frame.FromSkBitmap(target);
                }
            });
        }
    }
}

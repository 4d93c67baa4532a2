// Stand-in for Nokia.Graphics.Imaging.AnimationFrame (imaging SDK): one frame of an animation (an image source shown
// for a duration in milliseconds at a position).
using System;
using System.Threading.Tasks;
using StandIn.Imaging;
using Windows.Foundation;

namespace Nokia.Graphics.Imaging
{
    public sealed class AnimationFrame : ImageProviderBase, IDisposable
    {
        public AnimationFrame(IImageProvider source)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            Source = source;
        }

        public IImageProvider Source { get; private set; }

        public int Duration { get; set; }

        public Point Position { get; set; }

        public override Task<Frame> RenderFrameAsync()
        {
            return Frames.RenderAsync(Source);
        }

        public void Dispose()
        {
            Source = null;
        }
    }
}

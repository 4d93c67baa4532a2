// Stand-in for Nokia.Graphics.Imaging.BitmapRenderer (imaging SDK): renders an image source into a bitmap (the one
// set, or a new one of the source's size).
using System;
using System.Threading.Tasks;
using StandIn.Imaging;
using Windows.Foundation;

namespace Nokia.Graphics.Imaging
{
    public sealed class BitmapRenderer : IImageConsumer, IDisposable
    {
        public BitmapRenderer()
        {
            OutputOption = OutputOption.PreserveAspectRatio;
        }

        public BitmapRenderer(IImageProvider source)
            : this()
        {
            Source = source;
        }

        public IImageProvider Source { get; set; }

        public Bitmap Bitmap { get; set; }

        public OutputOption OutputOption { get; set; }

        public IAsyncOperation<Bitmap> RenderAsync()
        {
            return RenderBitmapAsync().AsAsyncOperation();
        }

        public void Dispose()
        {
            Source = null;
            Bitmap = null;
        }

        private async Task<Bitmap> RenderBitmapAsync()
        {
            var frame = await Frames.RenderAsync(Source).ConfigureAwait(false);
            return Frames.WriteToBitmap(frame, Bitmap, OutputOption);
        }
    }
}

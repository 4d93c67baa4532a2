// Stand-in for Nokia.Graphics.Imaging.JpegRenderer (imaging SDK): renders an image source to JPEG data.
using System;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using StandIn.Imaging;
using Windows.Foundation;
using Windows.Storage.Streams;

namespace Nokia.Graphics.Imaging
{
    public sealed class JpegRenderer : IImageConsumer, IDisposable
    {
        public JpegRenderer()
        {
            Quality = 0.9;
            OutputOption = OutputOption.PreserveAspectRatio;
        }

        public JpegRenderer(IImageProvider source)
            : this()
        {
            Source = source;
        }

        public IImageProvider Source { get; set; }

        /// <summary>The output size; (0, 0) keeps the source's size.</summary>
        public Size Size { get; set; }

        /// <summary>JPEG quality from 0 to 1.</summary>
        public double Quality { get; set; }

        public OutputOption OutputOption { get; set; }

        public IAsyncOperation<IBuffer> RenderAsync()
        {
            return RenderJpegAsync().AsAsyncOperation();
        }

        public void Dispose()
        {
            Source = null;
        }

        private async Task<IBuffer> RenderJpegAsync()
        {
            var frame = await Frames.RenderAsync(Source).ConfigureAwait(false);
            if (Size.Width > 0 && Size.Height > 0)
            {
                var bitmap = Frames.WriteToBitmap(frame, new Bitmap(Size, ColorMode.Bgra8888), OutputOption);
                frame = bitmap.ReadFrame();
            }

            return frame.EncodeJpeg((int)Math.Round(Quality * 100)).AsBuffer();
        }
    }
}

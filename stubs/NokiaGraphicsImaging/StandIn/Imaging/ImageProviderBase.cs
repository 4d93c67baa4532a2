// Part of the imaging SDK stand-in: what every stand-in image source does once it can render its pixels.
using System;
using System.Threading.Tasks;
using Nokia.Graphics.Imaging;
using Windows.Foundation;

namespace StandIn.Imaging
{
    public abstract class ImageProviderBase : IImageProvider, IFrameSource
    {
        private RenderRequest _lockedTo;

        public abstract Task<Frame> RenderFrameAsync();

        public IAsyncAction PreloadAsync()
        {
            return ((Task)RenderFrameAsync()).AsAsyncAction();
        }

        public IAsyncOperation<ImageProviderInfo> GetInfoAsync()
        {
            return InfoAsync().AsAsyncOperation();
        }

        public bool Lock(RenderRequest renderRequest)
        {
            if (_lockedTo != null && _lockedTo != renderRequest)
            {
                return false;
            }

            _lockedTo = renderRequest;
            return true;
        }

        public IAsyncOperation<Bitmap> GetBitmapAsync(Bitmap bitmap, OutputOption outputOption)
        {
            return BitmapAsync(bitmap, outputOption).AsAsyncOperation();
        }

        private async Task<ImageProviderInfo> InfoAsync()
        {
            var frame = await RenderFrameAsync().ConfigureAwait(false);
            return new ImageProviderInfo(new Size(frame.Width, frame.Height));
        }

        private async Task<Bitmap> BitmapAsync(Bitmap bitmap, OutputOption outputOption)
        {
            var frame = await RenderFrameAsync().ConfigureAwait(false);
            return Frames.WriteToBitmap(frame, bitmap, outputOption);
        }
    }
}

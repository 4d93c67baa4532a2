// Stand-in for Nokia.Graphics.Imaging.BufferImageSource (imaging SDK): an image source over encoded image data
// (JPEG, PNG, ...), decoded when first rendered.
using System;
using System.Threading.Tasks;
using StandIn.Imaging;
using Windows.Storage.Streams;

namespace Nokia.Graphics.Imaging
{
    public sealed class BufferImageSource : ImageProviderBase, IDisposable
    {
        private Task<Frame> _decoded;

        public BufferImageSource(IBuffer buffer)
            : this(buffer, ImageFormat.Undefined)
        {
        }

        public BufferImageSource(IBuffer buffer, ImageFormat imageFormat)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }

            Buffer = buffer;
            ImageFormat = imageFormat;
        }

        public IBuffer Buffer { get; private set; }

        public ImageFormat ImageFormat { get; set; }

        public override Task<Frame> RenderFrameAsync()
        {
            return _decoded ?? (_decoded = Task.Run(() => Frame.Decode(BufferBytes.Read(Buffer))));
        }

        public void Dispose()
        {
            _decoded = null;
        }
    }
}

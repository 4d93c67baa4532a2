// Stand-in for Nokia.Graphics.Imaging.BufferProviderImageSource (imaging SDK): an image source whose encoded data a
// provider gives when it is first needed.
using System;
using System.Threading.Tasks;
using StandIn.Imaging;
using Windows.Foundation;

namespace Nokia.Graphics.Imaging
{
    public sealed class BufferProviderImageSource : ImageProviderBase, IActiveFrame, IDisposable
    {
        private IBufferProvider _provider;
        private Task<Frame> _decoded;

        public BufferProviderImageSource(IBufferProvider provider)
        {
            if (provider == null)
            {
                throw new ArgumentNullException("provider");
            }

            _provider = provider;
        }

        public ImageFormat ImageFormat { get; set; }

        /// <summary>The frame of an animated image to show; the stand-in decodes the first frame.</summary>
        public uint FrameIndex { get; set; }

        public override Task<Frame> RenderFrameAsync()
        {
            return _decoded ?? (_decoded = DecodeAsync());
        }

        public void Dispose()
        {
            _provider = null;
            _decoded = null;
        }

        private async Task<Frame> DecodeAsync()
        {
            if (_provider == null)
            {
                throw new ObjectDisposedException("BufferProviderImageSource");
            }

            var buffer = await _provider.GetAsync().AsTask().ConfigureAwait(false);
            return Frame.Decode(BufferBytes.Read(buffer));
        }
    }
}

// Stand-in for Nokia.Graphics.Imaging.DelegatingImageSource (imaging SDK): runs an app's custom image source, which
// writes the pixels of an image of the set size into the buffer it provides.
using System;
using System.Threading.Tasks;
using StandIn.Imaging;
using Windows.Foundation;

namespace Nokia.Graphics.Imaging
{
    public sealed class DelegatingImageSource : ImageProviderBase, IImageSize, IDisposable
    {
        private ICustomImageSource _source;

        public DelegatingImageSource(Size size, ICustomImageSource customImageSource)
        {
            if (customImageSource == null)
            {
                throw new ArgumentNullException("customImageSource");
            }

            Size = size;
            _source = customImageSource;
        }

        public bool CanSetSize
        {
            get { return true; }
        }

        public Size Size { get; set; }

        /// <summary>The image is made anew at the next render (the app's content changed).</summary>
        public void Invalidate()
        {
        }

        public override async Task<Frame> RenderFrameAsync()
        {
            if (_source == null)
            {
                throw new ObjectDisposedException("DelegatingImageSource");
            }

            var load = _source.LoadAsync();
            if (load != null)
            {
                await load.AsTask().ConfigureAwait(false);
            }

            int width = (int)Size.Width;
            int height = (int)Size.Height;
            var buffer = _source.ProvideBuffer(Size);
            _source.Process(new Rect(0, 0, width, height));
            return Frame.FromBytes(width, height, BufferBytes.Read(buffer));
        }

        public void Dispose()
        {
            _source = null;
        }
    }
}

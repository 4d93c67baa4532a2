// Stand-in for Nokia.Graphics.Imaging.DelegatingEffect (imaging SDK): runs an app's custom effect: the source's pixels go
// into the buffer the effect provides, the effect processes the whole image, its target buffer is the result.
using System;
using System.Threading.Tasks;
using StandIn.Imaging;
using Windows.Foundation;

namespace Nokia.Graphics.Imaging
{
    public sealed class DelegatingEffect : ImageProviderBase, IImageConsumer, IDisposable
    {
        private ICustomEffect _effect;

        public DelegatingEffect(IImageProvider source, ICustomEffect customEffect)
        {
            if (customEffect == null)
            {
                throw new ArgumentNullException("customEffect");
            }

            Source = source;
            _effect = customEffect;
        }

        public IImageProvider Source { get; set; }

        public override async Task<Frame> RenderFrameAsync()
        {
            if (_effect == null)
            {
                throw new ObjectDisposedException("DelegatingEffect");
            }

            var load = _effect.LoadAsync();
            if (load != null)
            {
                await load.AsTask().ConfigureAwait(false);
            }

            var frame = await Frames.RenderAsync(Source).ConfigureAwait(false);
            var size = new Size(frame.Width, frame.Height);
            var sourceBuffer = _effect.ProvideSourceBuffer(size);
            BufferBytes.Write(frame.ToBytes(), sourceBuffer);
            var targetBuffer = _effect.ProvideTargetBuffer(size);
            _effect.Process(new Rect(0, 0, frame.Width, frame.Height));
            return Frame.FromBytes(frame.Width, frame.Height, BufferBytes.Read(targetBuffer));
        }

        public void Dispose()
        {
            _effect = null;
        }
    }
}

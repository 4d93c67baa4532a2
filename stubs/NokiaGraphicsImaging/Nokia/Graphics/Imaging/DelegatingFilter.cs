// Stand-in for Nokia.Graphics.Imaging.DelegatingFilter (imaging SDK): runs an app's custom filter over the whole image
// as one block (source pixels in, target pixels out).
using System;
using System.Threading.Tasks;
using StandIn.Imaging;
using Windows.Foundation;

namespace Nokia.Graphics.Imaging
{
    public sealed class DelegatingFilter : IFilter, IFrameFilter, IDisposable
    {
        private ICustomFilter _filter;

        public DelegatingFilter(ICustomFilter customFilter)
        {
            if (customFilter == null)
            {
                throw new ArgumentNullException("customFilter");
            }

            _filter = customFilter;
        }

        public Margins BlockMargins { get; set; }

        public bool WrapBorders { get; set; }

        public IAsyncAction PrepareAsync()
        {
            return _filter.PrepareAsync() ?? Task.CompletedTask.AsAsyncAction();
        }

        public void Apply(IFilterEffect filterEffect)
        {
        }

        public bool Lock(RenderRequest renderRequest)
        {
            return true;
        }

        public async Task<Frame> ApplyAsync(Frame frame)
        {
            var prepare = _filter.PrepareAsync();
            if (prepare != null)
            {
                await prepare.AsTask().ConfigureAwait(false);
            }

            uint length = (uint)(frame.Width * frame.Height * 4);
            var response = _filter.BeginProcessing(new Request(new Size(frame.Width, frame.Height), length));
            BufferBytes.Write(frame.ToBytes(), response.SourceBuffer);
            _filter.ProcessBlock(new CustomFilterBlockParameters
            {
                SourceStartIndex = 0,
                SourcePitch = frame.Width,
                X = 0,
                Y = 0,
                Width = frame.Width,
                Height = frame.Height
            });
            return Frame.FromBytes(frame.Width, frame.Height, BufferBytes.Read(response.TargetBuffer));
        }

        public void Dispose()
        {
        }

        private sealed class Request : ICustomFilterRequest
        {
            public Request(Size imageSize, uint length)
            {
                ImageSize = imageSize;
                SourceBufferLength = length;
                TargetBufferLength = length;
            }

            public Size ImageSize { get; private set; }

            public uint SourceBufferLength { get; private set; }

            public uint TargetBufferLength { get; private set; }

            public ColorMode PreferredColorMode
            {
                get { return ColorMode.Bgra8888; }
            }
        }
    }
}

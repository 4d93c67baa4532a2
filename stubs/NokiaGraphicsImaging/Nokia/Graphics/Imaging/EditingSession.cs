// Stand-in for Nokia.Graphics.Imaging.EditingSession (imaging SDK): an encoded image with filters added one by one,
// rendered into a bitmap on request.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using StandIn.Imaging;
using Windows.Foundation;
using Windows.Storage.Streams;

namespace Nokia.Graphics.Imaging
{
    public sealed class EditingSession : IEditingSession, IDisposable
    {
        private readonly List<IFilter> _filters = new List<IFilter>();
        private BufferImageSource _source;

        public EditingSession(IBuffer buffer)
            : this(buffer, InputImageFormat.Undefined)
        {
        }

        public EditingSession(IBuffer buffer, InputImageFormat imageFormat)
        {
            _source = new BufferImageSource(buffer);
        }

        public void AddFilter(IFilter filter)
        {
            if (filter == null)
            {
                throw new ArgumentNullException("filter");
            }

            _filters.Add(filter);
        }

        public IAsyncAction RenderToBitmapAsync(Bitmap bitmap, OutputOption outputOption)
        {
            return ((Task)RenderAsync(bitmap, outputOption)).AsAsyncAction();
        }

        public void Dispose()
        {
            if (_source != null)
            {
                _source.Dispose();
                _source = null;
            }
        }

        private async Task RenderAsync(Bitmap bitmap, OutputOption outputOption)
        {
            if (_source == null)
            {
                throw new ObjectDisposedException("EditingSession");
            }

            var effect = new FilterEffect(_source) { Filters = _filters.ToArray() };
            var frame = await effect.RenderFrameAsync().ConfigureAwait(false);
            Frames.WriteToBitmap(frame, bitmap, outputOption);
        }
    }
}

// Stand-in for Nokia.Graphics.Imaging.FilterEffect (imaging SDK): the source's image with the filters applied in order.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using StandIn.Imaging;

namespace Nokia.Graphics.Imaging
{
    public sealed class FilterEffect : ImageProviderBase, IImageConsumer, IFilterEffect, IDisposable
    {
        public FilterEffect()
        {
            Filters = Enumerable.Empty<IFilter>();
        }

        public FilterEffect(IImageProvider source)
            : this()
        {
            Source = source;
        }

        public IImageProvider Source { get; set; }

        public IEnumerable<IFilter> Filters { get; set; }

        public override async Task<Frame> RenderFrameAsync()
        {
            var frame = await Frames.RenderAsync(Source).ConfigureAwait(false);
            foreach (var filter in Filters ?? Enumerable.Empty<IFilter>())
            {
                filter.Apply(this);
                var frameFilter = filter as IFrameFilter;
                if (frameFilter == null)
                {
                    throw new NotSupportedException("The filter " + filter.GetType().Name + " is not one of the SDK's.");
                }

                frame = await frameFilter.ApplyAsync(frame).ConfigureAwait(false);
            }

            return frame;
        }

        public void Dispose()
        {
            Source = null;
        }
    }
}

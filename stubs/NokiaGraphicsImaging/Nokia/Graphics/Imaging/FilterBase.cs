// Part of the imaging SDK stand-in: what the SDK's built-in filters share (ready at once, usable in any render).
using System;
using System.Threading.Tasks;
using StandIn.Imaging;
using Windows.Foundation;

namespace Nokia.Graphics.Imaging
{
    public abstract class FilterBase : IFilter, IFrameFilter, IDisposable
    {
        public IAsyncAction PrepareAsync()
        {
            return Task.CompletedTask.AsAsyncAction();
        }

        public void Apply(IFilterEffect filterEffect)
        {
        }

        public bool Lock(RenderRequest renderRequest)
        {
            return true;
        }

        public abstract Task<Frame> ApplyAsync(Frame frame);

        public void Dispose()
        {
        }
    }
}

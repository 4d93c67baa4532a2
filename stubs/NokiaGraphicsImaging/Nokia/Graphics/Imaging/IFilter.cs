// Stand-in for Nokia.Graphics.Imaging.IFilter (imaging SDK): one filter of a filter effect.
using Windows.Foundation;

namespace Nokia.Graphics.Imaging
{
    public interface IFilter
    {
        IAsyncAction PrepareAsync();

        void Apply(IFilterEffect filterEffect);

        bool Lock(RenderRequest renderRequest);
    }
}

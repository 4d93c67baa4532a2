// Stand-in for Nokia.Graphics.Imaging.ICustomFilter (imaging SDK): an app's filter, processing pixel blocks.
using Windows.Foundation;

namespace Nokia.Graphics.Imaging
{
    public interface ICustomFilter
    {
        IAsyncAction PrepareAsync();

        ICustomFilterResponse BeginProcessing(ICustomFilterRequest request);

        void ProcessBlock(CustomFilterBlockParameters blockParameters);
    }
}

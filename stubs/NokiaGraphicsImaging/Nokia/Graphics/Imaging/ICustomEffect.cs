// Stand-in for Nokia.Graphics.Imaging.ICustomEffect (imaging SDK): an app's effect, given the source pixels and
// writing the target pixels.
using Windows.Foundation;
using Windows.Storage.Streams;

namespace Nokia.Graphics.Imaging
{
    public interface ICustomEffect
    {
        IAsyncAction LoadAsync();

        IBuffer ProvideSourceBuffer(Size imageSize);

        IBuffer ProvideTargetBuffer(Size imageSize);

        void Process(Rect rect);
    }
}

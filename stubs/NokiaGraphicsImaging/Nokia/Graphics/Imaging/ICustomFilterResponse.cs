// Stand-in for Nokia.Graphics.Imaging.ICustomFilterResponse (imaging SDK): a custom filter's buffers for a request.
using Windows.Storage.Streams;

namespace Nokia.Graphics.Imaging
{
    public interface ICustomFilterResponse
    {
        ColorMode ColorMode { get; }

        IBuffer SourceBuffer { get; }

        IBuffer TargetBuffer { get; }
    }
}

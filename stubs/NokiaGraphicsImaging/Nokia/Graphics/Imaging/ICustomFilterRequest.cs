// Stand-in for Nokia.Graphics.Imaging.ICustomFilterRequest (imaging SDK): what a custom filter is asked to process.
using Windows.Foundation;

namespace Nokia.Graphics.Imaging
{
    public interface ICustomFilterRequest
    {
        Size ImageSize { get; }

        uint SourceBufferLength { get; }

        uint TargetBufferLength { get; }

        ColorMode PreferredColorMode { get; }
    }
}

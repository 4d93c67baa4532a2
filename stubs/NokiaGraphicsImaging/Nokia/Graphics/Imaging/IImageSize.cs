// Stand-in for Nokia.Graphics.Imaging.IImageSize (imaging SDK): a source whose image has a set size.
using Windows.Foundation;

namespace Nokia.Graphics.Imaging
{
    public interface IImageSize
    {
        Size Size { get; }
    }
}

// Stand-in for Nokia.Graphics.Imaging.IImageConsumer (imaging SDK): something that takes an image from a source.
namespace Nokia.Graphics.Imaging
{
    public interface IImageConsumer
    {
        IImageProvider Source { get; set; }
    }
}

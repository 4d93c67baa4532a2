// Stand-in for Nokia.Graphics.Imaging.IActiveFrame (imaging SDK): a source of several frames (an animated image).
namespace Nokia.Graphics.Imaging
{
    public interface IActiveFrame
    {
        uint FrameIndex { get; set; }
    }
}

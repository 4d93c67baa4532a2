// Stand-in for Nokia.Graphics.Imaging.RenderRequest (imaging SDK): one rendering pass that sources and filters are
// locked to while it runs (a source locked to another pass refuses).
namespace Nokia.Graphics.Imaging
{
    public sealed class RenderRequest
    {
    }
}

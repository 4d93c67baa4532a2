// Stand-in for SharpDX.DirectWrite.TextAlignment (SharpDX.Direct2D1): Leading starts each line at the left edge
// of the layout box.
namespace SharpDX.DirectWrite
{
    public enum TextAlignment
    {
        Leading,
    }
}

// Stand-in for SharpDX.Direct2D1.TextAntialiasMode (SharpDX.Direct2D1): Cleartype smooths text with sub-pixel
// antialiasing; a render target not set to it uses plain antialiasing.
namespace SharpDX.Direct2D1
{
    public enum TextAntialiasMode
    {
        Cleartype = 1,
    }
}

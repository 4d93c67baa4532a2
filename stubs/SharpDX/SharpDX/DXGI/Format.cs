// Stand-in for SharpDX.DXGI.Format (SharpDX.DXGI): a surface's pixel format; Unknown lets the render target take
// the format of the bitmap it draws into.
namespace SharpDX.DXGI
{
    public enum Format
    {
        Unknown = 0,
    }
}

// Stand-in for SharpDX.Direct2D1.RenderTargetUsage (SharpDX.Direct2D1): None asks for no special use.
namespace SharpDX.Direct2D1
{
    public enum RenderTargetUsage
    {
        None = 0,
    }
}

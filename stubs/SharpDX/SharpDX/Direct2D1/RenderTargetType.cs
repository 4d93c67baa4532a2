// Stand-in for SharpDX.Direct2D1.RenderTargetType (SharpDX.Direct2D1): Default lets Direct2D choose how to draw
// (here always SkiaSharp's raster drawing).
namespace SharpDX.Direct2D1
{
    public enum RenderTargetType
    {
        Default = 0,
    }
}

// Stand-in for SharpDX.Direct2D1.Factory (SharpDX.Direct2D1): the factory render targets are made with; the
// stand-in draws with SkiaSharp, so it holds nothing.
namespace SharpDX.Direct2D1
{
    public class Factory : ComObject
    {
    }
}

// Stand-in for SharpDX.Direct2D1.BitmapInterpolationMode (SharpDX.Direct2D1): Linear scales a drawn bitmap with
// bilinear filtering.
namespace SharpDX.Direct2D1
{
    public enum BitmapInterpolationMode
    {
        Linear,
    }
}

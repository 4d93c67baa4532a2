// Stand-in for SharpDX.Direct2D1.AlphaMode (SharpDX.Direct2D1): Unknown takes the alpha mode of the bitmap drawn into.
namespace SharpDX.Direct2D1
{
    public enum AlphaMode
    {
        Unknown = 0,
    }
}

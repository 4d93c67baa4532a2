// Stand-in for SharpDX.WIC.BitmapDitherType (SharpDX.Direct2D1): dithering when converting to fewer colours; None.
namespace SharpDX.WIC
{
    public enum BitmapDitherType
    {
        None,
    }
}

// Stand-in for SharpDX.WIC.BitmapCreateCacheOption (SharpDX.Direct2D1): when a new bitmap's memory is made;
// the stand-in's bitmaps always hold their pixels in memory from the start.
namespace SharpDX.WIC
{
    public enum BitmapCreateCacheOption
    {
        CacheOnLoad,
    }
}

// Stand-in for SharpDX.WIC.DecodeOptions (SharpDX.Direct2D1): when a decoder reads the picture; the stand-in
// decodes it at once either way.
namespace SharpDX.WIC
{
    public enum DecodeOptions
    {
        CacheOnDemand,
        CacheOnLoad,
    }
}

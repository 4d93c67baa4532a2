// Stand-in for SharpDX.Direct2D1.FeatureLevel (SharpDX.Direct2D1): the least graphics hardware level a render
// target needs; Level_DEFAULT asks for none.
namespace SharpDX.Direct2D1
{
    public enum FeatureLevel
    {
        Level_DEFAULT = 0,
    }
}

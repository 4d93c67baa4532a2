// Stand-in for SharpDX.WIC.BitmapPaletteType (SharpDX.Direct2D1): the palette a conversion to an indexed format
// uses; Custom names the palette given (the project converts to 32-bit formats only, which have none).
namespace SharpDX.WIC
{
    public enum BitmapPaletteType
    {
        Custom,
    }
}

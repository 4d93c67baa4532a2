// Stand-in for SharpDX.WIC.ImagingFactory (SharpDX.Direct2D1): the Windows Imaging Component factory bitmaps,
// decoders and encoders are made with; SkiaSharp does the work, so it holds nothing.
namespace SharpDX.WIC
{
    public class ImagingFactory : ComObject
    {
    }
}

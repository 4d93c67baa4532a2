// Stand-in for SharpDX.DirectWrite.Factory (SharpDX.Direct2D1): the text factory text formats are made by; the
// stand-in's fonts come from SkiaSharp, so it holds nothing.
namespace SharpDX.DirectWrite
{
    public class Factory : ComObject
    {
    }
}

// Stand-in for SharpDX.Direct2D1.PixelFormat (SharpDX.Direct2D1): the pixel format and alpha mode a render target
// is asked for.
using SharpDX.DXGI;

namespace SharpDX.Direct2D1
{
    public struct PixelFormat
    {
        public Format Format;
        public AlphaMode AlphaMode;

        public PixelFormat(Format format, AlphaMode alphaMode)
        {
            this.Format = format;
            this.AlphaMode = alphaMode;
        }
    }
}

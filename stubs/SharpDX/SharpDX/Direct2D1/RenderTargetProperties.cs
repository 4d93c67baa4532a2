// Stand-in for SharpDX.Direct2D1.RenderTargetProperties (SharpDX.Direct2D1): how a render target is made. Dots per
// inch of 0 mean the default 96, at which one drawing unit is one pixel.
namespace SharpDX.Direct2D1
{
    public struct RenderTargetProperties
    {
        public RenderTargetType Type;
        public PixelFormat PixelFormat;
        public float DpiX;
        public float DpiY;
        public RenderTargetUsage Usage;
        public FeatureLevel MinLevel;

        public RenderTargetProperties(RenderTargetType type, PixelFormat pixelFormat, float dpiX, float dpiY, RenderTargetUsage usage, FeatureLevel minLevel)
        {
            this.Type = type;
            this.PixelFormat = pixelFormat;
            this.DpiX = dpiX;
            this.DpiY = dpiY;
            this.Usage = usage;
            this.MinLevel = minLevel;
        }
    }
}

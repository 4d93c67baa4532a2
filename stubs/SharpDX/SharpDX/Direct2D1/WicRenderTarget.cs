// Stand-in for SharpDX.Direct2D1.WicRenderTarget (SharpDX.Direct2D1): a render target drawing into a WIC bitmap's
// pixels.
using SkiaSharp;

namespace SharpDX.Direct2D1
{
    public class WicRenderTarget : RenderTarget
    {
        public WicRenderTarget(Factory factory, SharpDX.WIC.Bitmap wicBitmap, RenderTargetProperties renderTargetProperties)
            : base(new SKCanvas(wicBitmap.Pixels))
        {
            if (renderTargetProperties.DpiX > 0f && renderTargetProperties.DpiY > 0f)
            {
                this.Canvas.Scale(renderTargetProperties.DpiX / 96f, renderTargetProperties.DpiY / 96f);
            }
        }
    }
}

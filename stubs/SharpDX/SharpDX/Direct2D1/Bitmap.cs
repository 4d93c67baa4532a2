// Stand-in for SharpDX.Direct2D1.Bitmap (SharpDX.Direct2D1): a picture a render target can draw, made from a WIC
// bitmap source (its pixels are copied).
using SkiaSharp;

namespace SharpDX.Direct2D1
{
    public class Bitmap : ComObject
    {
        private Bitmap(SKImage image)
        {
            this.Image = image;
        }

        internal SKImage Image { get; private set; }

        public static Bitmap FromWicBitmap(RenderTarget renderTarget, SharpDX.WIC.BitmapSource wicBitmap)
        {
            return new Bitmap(SKImage.FromBitmap(wicBitmap.Pixels));
        }

        protected override void Release()
        {
            this.Image.Dispose();
        }
    }
}

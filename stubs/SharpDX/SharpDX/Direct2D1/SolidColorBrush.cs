// Stand-in for SharpDX.Direct2D1.SolidColorBrush (SharpDX.Direct2D1): paints areas and text in one colour.
namespace SharpDX.Direct2D1
{
    public class SolidColorBrush : ComObject
    {
        public SolidColorBrush(RenderTarget renderTarget, Color4 color)
        {
            this.Color = color;
        }

        internal Color4 Color { get; private set; }
    }
}

// Stand-in for SharpDX.RectangleF (SharpDX.Mathematics): a rectangle given by its left, top, width and height.
using SkiaSharp;

namespace SharpDX
{
    public struct RectangleF
    {
        public float X;
        public float Y;
        public float Width;
        public float Height;

        public RectangleF(float x, float y, float width, float height)
        {
            this.X = x;
            this.Y = y;
            this.Width = width;
            this.Height = height;
        }

        internal SKRect ToSKRect()
        {
            return SKRect.Create(this.X, this.Y, this.Width, this.Height);
        }
    }
}

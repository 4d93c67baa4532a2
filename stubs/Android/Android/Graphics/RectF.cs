// Stand-in for android.graphics.RectF.
namespace Android.Graphics
{
    public class RectF : Java.Lang.Object
    {
        public RectF()
        {
        }

        public RectF(float left, float top, float right, float bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public float Left { get; set; }
        public float Top { get; set; }
        public float Right { get; set; }
        public float Bottom { get; set; }

        public float Width() { return Right - Left; }

        public float Height() { return Bottom - Top; }
    }
}

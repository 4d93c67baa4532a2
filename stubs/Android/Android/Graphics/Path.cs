// Stand-in for android.graphics.Path (the figure is not kept; nothing is drawn).
namespace Android.Graphics
{
    public class Path : Java.Lang.Object
    {
        public void MoveTo(float x, float y) { }
        public void LineTo(float x, float y) { }
        public void QuadTo(float x1, float y1, float x2, float y2) { }
        public void CubicTo(float x1, float y1, float x2, float y2, float x3, float y3) { }
        public void Close() { }
        public void Reset() { }
        public void SetFillType(FillType fillType) { }

        public sealed class FillType : Java.Lang.Object
        {
            private FillType()
            {
            }

            public static readonly FillType Winding = new FillType();
            public static readonly FillType EvenOdd = new FillType();
        }
    }
}

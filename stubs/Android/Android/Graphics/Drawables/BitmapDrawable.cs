// Stand-in for android.graphics.drawable.BitmapDrawable.
using Android.Content.Res;

namespace Android.Graphics.Drawables
{
    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Bitmap bitmap)
        {
            Bitmap = bitmap;
        }

        public BitmapDrawable(Resources res, Bitmap bitmap)
        {
            Bitmap = bitmap;
        }

        public Bitmap Bitmap { get; private set; }

        public override int IntrinsicWidth { get { return Bitmap?.Width ?? 0; } }

        public override int IntrinsicHeight { get { return Bitmap?.Height ?? 0; } }

        public override string Describe()
        {
            return Bitmap?.Source ?? "bitmap";
        }
    }
}

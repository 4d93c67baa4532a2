// Stand-in for android.graphics.drawable.GradientDrawable.
namespace Android.Graphics.Drawables
{
    public class GradientDrawable : Drawable
    {
        public void SetColor(int argb) { }

        public void SetCornerRadius(float radius) { }

        public void SetStroke(int width, int color) { }
    }
}

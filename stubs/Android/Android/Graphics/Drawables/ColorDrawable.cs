// Stand-in for android.graphics.drawable.ColorDrawable.
namespace Android.Graphics.Drawables
{
    public class ColorDrawable : Drawable
    {
        public ColorDrawable()
        {
        }

        public ColorDrawable(Color color)
        {
            Color = color;
        }

        public Color Color { get; set; }

        public override string Describe()
        {
            return "color " + Color;
        }
    }
}

// Stand-in for the support library's ContextCompat.
using Android.Content;
using Android.Graphics.Drawables;

namespace Android.Support.V4.Content
{
    public static class ContextCompat
    {
        public static Drawable GetDrawable(Context context, int id)
        {
            return context.Resources.GetDrawable(id);
        }

        public static int GetColor(Context context, int id)
        {
            return context.Resources.GetColor(id);
        }

        public static Android.Content.Res.ColorStateList GetColorStateList(Context context, int id)
        {
            return context.Resources.GetColorStateList(id);
        }
    }
}

// Stand-in for android.app.ActivityOptions: the options bundle of an activity start (animations are not drawn).
using Android.OS;
using Android.Views;

namespace Android.App
{
    public class ActivityOptions : Java.Lang.Object
    {
        private ActivityOptions()
        {
        }

        public static ActivityOptions MakeScaleUpAnimation(View source, int startX, int startY, int width, int height)
        {
            return new ActivityOptions();
        }

        public Bundle ToBundle()
        {
            return new Bundle();
        }
    }
}

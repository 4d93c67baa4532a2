// Stand-in for android.view.animation.AnimationUtils (the animation resource is not read: an animation of the default
// length is made).
using Android.Content;

namespace Android.Views.Animations
{
    public static class AnimationUtils
    {
        public static Animation LoadAnimation(Context context, int id)
        {
            return new Animation { Duration = 300 };
        }

        public static IInterpolator LoadInterpolator(Context context, int id)
        {
            return new LinearInterpolator();
        }

        public static long CurrentAnimationTimeMillis()
        {
            return Android.OS.SystemClock.UptimeMillis();
        }
    }
}

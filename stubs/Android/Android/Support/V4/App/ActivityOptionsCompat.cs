// Stand-in for the support library's ActivityOptionsCompat (scene transitions are not animated here).
using Android.OS;

namespace Android.Support.V4.App
{
    public class ActivityOptionsCompat : Java.Lang.Object
    {
        public static ActivityOptionsCompat MakeSceneTransitionAnimation(Android.App.Activity activity, params Android.Support.V4.Util.Pair[] sharedElements)
        {
            return new ActivityOptionsCompat();
        }

        public static ActivityOptionsCompat MakeCustomAnimation(Android.Content.Context context, int enterResId, int exitResId)
        {
            return new ActivityOptionsCompat();
        }

        public Bundle ToBundle()
        {
            return new Bundle();
        }
    }
}

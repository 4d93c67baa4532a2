using Android.Content;

namespace Nokia.Music.Client.Droid.Helpers
{
    /// <summary>
    /// Sizes of the system bars, which content of a translucent window must keep clear of.
    /// </summary>
    public static class ControlsHelper
    {
        public static int GetStatusBarHeight(Context context)
        {
            return GetDimensionPixelSize(context, "status_bar_height");
        }

        public static int GetNavigationBarHeight(Context context)
        {
            return GetDimensionPixelSize(context, "navigation_bar_height");
        }

        private static int GetDimensionPixelSize(Context context, string name)
        {
            var resourceId = context.Resources.GetIdentifier(name, "dimen", "android");
            return resourceId > 0 ? context.Resources.GetDimensionPixelSize(resourceId) : 0;
        }
    }
}

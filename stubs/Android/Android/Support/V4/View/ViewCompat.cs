// Stand-in for the support library's ViewCompat.
namespace Android.Support.V4.View
{
    public static class ViewCompat
    {
        public static void SetTransitionName(Android.Views.View view, string transitionName)
        {
            view.TransitionName = transitionName;
        }

        public static string GetTransitionName(Android.Views.View view)
        {
            return view.TransitionName;
        }

        public static void SetElevation(Android.Views.View view, float elevation)
        {
            view.Elevation = elevation;
        }

        public static bool IsAttachedToWindow(Android.Views.View view)
        {
            return view.IsAttachedToWindow;
        }

        public static bool CanScrollVertically(Android.Views.View view, int direction)
        {
            return false;
        }

        public static void PostOnAnimation(Android.Views.View view, System.Action action)
        {
            view.Post(action);
        }
    }
}

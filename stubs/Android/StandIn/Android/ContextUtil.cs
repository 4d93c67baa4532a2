// Stand-in support: finds the activity behind a context (views are created with their activity or a wrapper of it).
using Android.App;
using Android.Content;

namespace StandIn.Android
{
    public static class ContextUtil
    {
        public static Activity ActivityOf(Context context)
        {
            while (context != null)
            {
                if (context is Activity activity) return activity;
                var wrapper = context as ContextWrapper;
                if (wrapper == null) return null;
                context = wrapper.BaseContext;
            }
            return null;
        }
    }
}

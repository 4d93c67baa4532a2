// Stand-in for android.view.ViewConfiguration (the stand-in device has no hardware menu key).
using Android.Content;

namespace Android.Views
{
    public class ViewConfiguration : Java.Lang.Object
    {
        private static readonly ViewConfiguration Instance = new ViewConfiguration();

        public static ViewConfiguration Get(Context context)
        {
            return Instance;
        }

        public bool HasPermanentMenuKey
        {
            get { return false; }
        }

        public int ScaledTouchSlop
        {
            get { return (int)(8 * StandIn.Android.Screen.Density); }
        }
    }
}

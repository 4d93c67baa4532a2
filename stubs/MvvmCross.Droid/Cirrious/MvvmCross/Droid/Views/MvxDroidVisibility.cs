// Stand-in for the Visibility plugin's Android part: MvxVisibility as ViewStates.
using Android.Views;
using Cirrious.CrossCore.UI;
using Cirrious.MvvmCross.Plugins.Visibility;

namespace Cirrious.MvvmCross.Droid.Views
{
    public class MvxDroidVisibility : IMvxNativeVisibility
    {
        public object ToNative(MvxVisibility visibility)
        {
            switch (visibility)
            {
                case MvxVisibility.Visible: return ViewStates.Visible;
                case MvxVisibility.Hidden: return ViewStates.Invisible;
                default: return ViewStates.Gone;
            }
        }
    }
}

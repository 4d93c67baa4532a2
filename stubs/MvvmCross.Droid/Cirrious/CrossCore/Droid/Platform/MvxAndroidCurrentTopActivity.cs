// Stand-in for MvvmCross's lifetime monitor as IMvxAndroidCurrentTopActivity: the activity on top of the stack.
using Android.App;

namespace Cirrious.CrossCore.Droid.Platform
{
    public class MvxAndroidCurrentTopActivity : IMvxAndroidCurrentTopActivity
    {
        public Activity Activity
        {
            get { return StandIn.Android.AndroidHost.Current.TopActivity; }
        }
    }
}

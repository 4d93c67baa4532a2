// Stand-in for MvvmCross's lifetime monitor as IMvxAndroidCurrentTopActivity: the activity on top of the stack when it
// is an MvvmCross view; otherwise (a plain activity such as a sign-in page on top, or none left) the MvvmCross activity
// that was resumed last, which the lifetime monitor keeps even after it finished.
using Android.App;

namespace Cirrious.CrossCore.Droid.Platform
{
    public class MvxAndroidCurrentTopActivity : IMvxAndroidCurrentTopActivity
    {
        private Activity _lastMvxActivity;

        public MvxAndroidCurrentTopActivity()
        {
            var host = StandIn.Android.AndroidHost.Current;
            if (host != null)
            {
                // The set-up runs from the first activity (the splash), which counts as resumed.
                if (host.TopActivity is Cirrious.MvvmCross.Droid.Views.IMvxAndroidView) _lastMvxActivity = host.TopActivity;
                host.ActivityResumed += activity =>
                {
                    if (activity is Cirrious.MvvmCross.Droid.Views.IMvxAndroidView) _lastMvxActivity = activity;
                };
            }
        }

        public Activity Activity
        {
            get
            {
                var host = StandIn.Android.AndroidHost.Current;
                var top = host != null ? host.TopActivity : null;
                if (top is Cirrious.MvvmCross.Droid.Views.IMvxAndroidView || _lastMvxActivity == null) return top;
                return _lastMvxActivity;
            }
        }
    }
}

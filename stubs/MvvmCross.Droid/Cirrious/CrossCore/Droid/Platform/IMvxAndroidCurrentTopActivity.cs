// Stand-in for Cirrious.CrossCore.Droid.Platform.IMvxAndroidCurrentTopActivity (MvvmCross).
using Android.App;

namespace Cirrious.CrossCore.Droid.Platform
{
    public interface IMvxAndroidCurrentTopActivity
    {
        Activity Activity { get; }
    }
}

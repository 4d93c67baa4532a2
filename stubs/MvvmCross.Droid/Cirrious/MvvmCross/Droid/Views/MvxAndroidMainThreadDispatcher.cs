// Stand-in for Cirrious.MvvmCross.Droid.Views.MvxAndroidMainThreadDispatcher (MvvmCross): work for the UI thread runs
// there (inline when already on it).
using System;
using Cirrious.CrossCore.Core;

namespace Cirrious.MvvmCross.Droid.Views
{
    public class MvxAndroidMainThreadDispatcher : IMvxMainThreadDispatcher
    {
        public bool RequestMainThreadAction(Action action)
        {
            StandIn.Android.AndroidHost.RunOnUiThread(() => StandIn.Android.AndroidHost.RunGuarded(action));
            return true;
        }
    }
}

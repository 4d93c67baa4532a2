// Stand-in for Cirrious.CrossCore.Droid.Platform.MvxAndroidTask (MvvmCross): starts activities from the top activity
// and receives their results.
using System;
using Android.Content;

namespace Cirrious.CrossCore.Droid.Platform
{
    public abstract class MvxAndroidTask
    {
        protected void StartActivity(Intent intent)
        {
            var activity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
            if (activity == null)
            {
                Platform.MvxTraceHelper.Warning("Cannot start activity: there is no current activity");
                return;
            }
            activity.StartActivity(intent);
        }

        protected void StartActivityForResult(int requestCode, Intent intent)
        {
            var activity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
            if (activity == null)
            {
                Platform.MvxTraceHelper.Warning("Cannot start activity for result: there is no current activity");
                return;
            }
            IMvxIntentResultSource source;
            if (Mvx.TryResolve(out source))
            {
                EventHandler<MvxIntentResultEventArgs> handler = null;
                handler = (s, e) =>
                {
                    if (e.RequestCode != requestCode) return;
                    source.Result -= handler;
                    ProcessMvxIntentResult(e);
                };
                source.Result += handler;
            }
            activity.StartActivityForResult(intent, requestCode);
        }

        protected virtual void ProcessMvxIntentResult(MvxIntentResultEventArgs result)
        {
        }
    }
}

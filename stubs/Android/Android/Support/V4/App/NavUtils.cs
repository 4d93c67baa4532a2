// Stand-in for the support library's NavUtils: Up navigation to an activity's declared parent.
using System;
using System.Linq;
using Android.App;
using Android.Content;

namespace Android.Support.V4.App
{
    public static class NavUtils
    {
        public static Intent GetParentActivityIntent(Activity sourceActivity)
        {
            var parent = ParentOf(sourceActivity.GetType());
            return parent == null ? null : new Intent(sourceActivity, parent);
        }

        public static bool ShouldUpRecreateTask(Activity sourceActivity, Intent targetIntent)
        {
            // The parent is in this task when the activity was started from inside the app.
            var target = targetIntent?.Component?.ClassName;
            return target != null && !StandIn.Android.AndroidHost.Current.Activities.Any(a => StandIn.Android.Manifest.JavaNameOf(a.GetType()) == target);
        }

        public static void NavigateUpTo(Activity sourceActivity, Intent upIntent)
        {
            upIntent.AddFlags(ActivityFlags.ClearTop);
            sourceActivity.StartActivity(upIntent);
            sourceActivity.Finish();
        }

        public static void NavigateUpFromSameTask(Activity sourceActivity)
        {
            var upIntent = GetParentActivityIntent(sourceActivity);
            if (upIntent == null)
            {
                sourceActivity.Finish();
                return;
            }
            NavigateUpTo(sourceActivity, upIntent);
        }

        private static Type ParentOf(Type activityType)
        {
            var attribute = activityType.GetCustomAttributes(typeof(ActivityAttribute), false).OfType<ActivityAttribute>().FirstOrDefault();
            return attribute?.ParentActivity;
        }
    }
}

/*
 * Opens a link in an external browser, steering the intent to whichever activity Android resolves
 * as the default handler for a bare https URI.
 */
using GarvaTo.Features;
using CrossCore = Cirrious.CrossCore;
using Android.Content;
using Android.Net;

namespace GarvaTo.Droid.ClientSpecific
{
    public class ExternalNavigation : IExternalNavigation
    {
        private CrossCore.Droid.Platform.IMvxAndroidCurrentTopActivity _currentActivity;

        public ExternalNavigation(CrossCore.Droid.Platform.IMvxAndroidCurrentTopActivity currentActivity)
        {
            _currentActivity = currentActivity;
        }

        public void RedirectToBrowser(string link)
        {
            var uriLink = Uri.Parse(link);
            using (var webIntent = new Intent(Intent.ActionView, uriLink))
            {
                // Perform query to determine available web browsers
                var checkBrowserIntent = new Intent(Intent.ActionView, Uri.Parse("https://"));
                // If nothing resolves, the intent stays implicit and Android picks a handler
                // itself; setting the component keeps other apps that claim this specific link
                // from taking it.
                var resolveInfo = _currentActivity.Activity.PackageManager.ResolveActivity(checkBrowserIntent, Android.Content.PM.PackageInfoFlags.MatchDefaultOnly);
                if (resolveInfo?.ActivityInfo != null)
                    webIntent.SetComponent(new ComponentName(resolveInfo.ActivityInfo.ApplicationInfo.PackageName, resolveInfo.ActivityInfo.Name));
                // The current top activity is used to resolve and start, so one must exist when
                // this runs.
                _currentActivity.Activity.StartActivity(webIntent);
            }
        }
    }
}

/*
 * Opens this app's Play Store page by filling its package name into a market: URI, and retries
 * with the web URL when no activity handles that scheme.
 */
using Android.Content;
using GarvaTo.Features.ClientSpecific;

namespace GarvaTo.Droid.ClientSpecific
{
    public class AppStoreLauncher : IAppStoreLauncher
    {
        private const string StoreLaunchUri = "market://details?id={0}";
        private const string WebLaunchUri = "http://play.google.com/store/apps/details?id={0}";

        private readonly Context _context;

        public AppStoreLauncher(Context context)
        {
            _context = context;
        }

        public void Launch()
        {
            try
            {
                Launch(StoreLaunchUri);
            }
            catch (ActivityNotFoundException)
            {
                Launch(WebLaunchUri);
            }
        }

        private void Launch(string launchUri)
        {
            var intent = new Intent(Intent.ActionView);
            intent.SetData(Android.Net.Uri.Parse(string.Format(launchUri, _context.PackageName)));
            // NewTask lets the intent start from a Context that may not be an activity.
            intent.SetFlags(ActivityFlags.NewTask);
            _context.StartActivity(intent);
        }
    }
}

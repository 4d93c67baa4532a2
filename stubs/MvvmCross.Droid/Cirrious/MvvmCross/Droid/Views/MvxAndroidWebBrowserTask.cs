// Stand-in for the WebBrowser plugin's Android part: opens the URL with an ACTION_VIEW intent (recorded by the host as a
// launched browser).
using Android.Content;
using Cirrious.CrossCore.Droid.Platform;
using Cirrious.MvvmCross.Plugins.WebBrowser;

namespace Cirrious.MvvmCross.Droid.Views
{
    public class MvxAndroidWebBrowserTask : MvxAndroidTask, IMvxWebBrowserTask
    {
        public void ShowWebPage(string url)
        {
            var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(url));
            intent.AddFlags(ActivityFlags.NewTask);
            StartActivity(intent);
        }
    }
}

// Stand-in for Xamarin.Android's Android.App.DownloadVisibility.
namespace Android.App
{
    public enum DownloadVisibility
    {
        Visible = 0,
        VisibleNotifyCompleted = 1,
        Hidden = 2,
        VisibleNotifyOnlyCompletion = 3,
    }
}

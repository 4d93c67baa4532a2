// Stand-in for Xamarin.Android's Android.App.DownloadPausedReason.
namespace Android.App
{
    public enum DownloadPausedReason
    {
        WaitingToRetry = 1,
        WaitingForNetwork = 2,
        QueuedForWifi = 3,
        Unknown = 4,
    }
}

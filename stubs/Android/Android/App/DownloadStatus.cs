// Stand-in for Xamarin.Android's Android.App.DownloadStatus (DownloadManager.COLUMN_STATUS values).
namespace Android.App
{
    public enum DownloadStatus
    {
        Pending = 1,
        Running = 2,
        Paused = 4,
        Successful = 8,
        Failed = 16,
    }
}

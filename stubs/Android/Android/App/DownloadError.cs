// Stand-in for Xamarin.Android's Android.App.DownloadError (DownloadManager.COLUMN_REASON of failed downloads).
namespace Android.App
{
    public enum DownloadError
    {
        Unknown = 1000,
        FileError = 1001,
        UnhandledHttpCode = 1002,
        HttpDataError = 1004,
        TooManyRedirects = 1005,
        InsufficientSpace = 1006,
        DeviceNotFound = 1007,
        CannotResume = 1008,
        FileAlreadyExists = 1009,
    }
}

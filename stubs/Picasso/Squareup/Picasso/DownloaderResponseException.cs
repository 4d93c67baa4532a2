// Stand-in for Picasso's Downloader.ResponseException (bound as DownloaderResponseException).
namespace Squareup.Picasso
{
    public class DownloaderResponseException : Java.IO.IOException
    {
        public DownloaderResponseException(string message, int responseCode)
            : base(message)
        {
            ResponseCode = responseCode;
        }

        public int ResponseCode { get; private set; }
    }
}

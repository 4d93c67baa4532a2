// Stand-in for Picasso's Downloader.Response (bound as DownloaderResponse).
namespace Squareup.Picasso
{
    public class DownloaderResponse : Java.Lang.Object
    {
        public DownloaderResponse(System.IO.Stream stream, bool loadedFromCache, long contentLength)
        {
            InputStream = stream;
            Cached = loadedFromCache;
            ContentLength = contentLength;
        }

        public System.IO.Stream InputStream { get; private set; }

        public bool Cached { get; private set; }

        public long ContentLength { get; private set; }
    }
}

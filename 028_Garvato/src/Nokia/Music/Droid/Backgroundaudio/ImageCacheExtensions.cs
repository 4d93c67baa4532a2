using Squareup.Picasso;

namespace Nokia.Music.Droid.Backgroundaudio
{
    /// <summary>
    /// Loading through the image cache with a URL that may be missing: an empty URL gives a request
    /// without a source, which shows the placeholder instead of failing.
    /// </summary>
    public static class ImageCacheExtensions
    {
        public static RequestCreator LoadEx(this Picasso picasso, string url)
        {
            return picasso.Load(string.IsNullOrWhiteSpace(url) ? null : url);
        }
    }
}

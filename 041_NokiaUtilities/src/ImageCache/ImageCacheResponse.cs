namespace Nokia.Utilities.ImageCache
{
    /// <summary>
    /// The answer to an ImageCacheRequest. A download answer starts with Status false and is completed before
    /// the request's callback runs.
    /// </summary>
    public sealed class ImageCacheResponse : IImageCacheResponse
    {
        public ImageCacheResponse(string source)
        {
            this.Source = source;
        }

        public bool IsFromCache { get; internal set; }

        public string IsolatedStoragePath { get; internal set; }

        public string Source { get; private set; }

        public bool Status { get; internal set; }
    }
}

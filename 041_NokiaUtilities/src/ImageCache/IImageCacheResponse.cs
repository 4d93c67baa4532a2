namespace Nokia.Utilities.ImageCache
{
    /// <summary>
    /// Status of an Image Cache response.
    /// </summary>
    public interface IImageCacheResponse
    {
        /// <summary>
        /// Gets a value indicating whether the response was loaded from disk.
        /// </summary>
        bool IsFromCache { get; }

        /// <summary>
        /// Gets the Isolated Storage path where the image is stored.
        /// </summary>
        string IsolatedStoragePath { get; }

        /// <summary>
        /// Gets the URL of the source image.
        /// </summary>
        string Source { get; }

        /// <summary>
        /// Gets a value indicating whether there is an image present.
        /// </summary>
        bool Status { get; }
    }
}

namespace Nokia.Utilities.ImageCache
{
    using System;

    /// <summary>
    /// Represents an ImageCache handler.
    /// </summary>
    public interface IImageCachePipeline
    {
        /// <summary>
        /// Begin a ImageCacheRequest and asynchronously get the IImageCacheResponse.
        /// </summary>
        /// <param name="request">The request instance</param>
        /// <param name="onComplete">Delegate to call when response is ready</param>
        /// <returns>The request object</returns>
        IImageCacheResponse BeginRequest(ImageCacheRequest request, ImageCacheResponseDelegate onComplete);

        /// <summary>
        /// Sends a request to purge unused images in our cache where overdue.
        /// </summary>
        void PurgeUnusedImageCache();
    }

    /// <summary>
    /// Image Cache Response Delegate
    /// </summary>
    /// <param name="imageResponse">IImageCacheResponse value</param>
    public delegate void ImageCacheResponseDelegate(IImageCacheResponse imageResponse);
}

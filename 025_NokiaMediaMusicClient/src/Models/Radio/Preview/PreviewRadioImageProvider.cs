namespace Nokia.Media.MusicClient.Models.Radio.Preview
{
    using Nokia.Utilities.ImageCache;

    /// <summary>
    /// Provides a preview radio image or image URL.
    /// </summary>
    public sealed class PreviewRadioImageProvider : IPreviewRadioImageProvider
    {
        /// <summary>
        /// Gets or sets the image cache pipeline.
        /// </summary>
        [Inject]
        public IImageCachePipeline ImageCachePipeline { private get; set; }

        /// <summary>
        /// Gets the image from cache URI.
        /// </summary>
        /// <param name="source">The source URI.</param>
        /// <returns>Returns the cached image URI.</returns>
        public string GetCachedImageUri(string source)
        {
            var request = new ImageCacheRequest
            {
                Source = source,
                FromCacheOnly = true
            };

            // The request is for the cache only, and the completion callback does nothing. The
            // answer comes only from the returned response.
            var cachedResponse = this.ImageCachePipeline.BeginRequest(request, this.OnImageCachePipelineComplete);

            if (cachedResponse.Status)
            {
                return cachedResponse.Source;
            }

            // An empty string, not null, means no cached copy was found.
            return string.Empty;
        }

        /// <summary>
        /// On image cache pipeline complete callaback.
        /// </summary>
        /// <param name="imageResponse">The response.</param>
        private void OnImageCachePipelineComplete(IImageCacheResponse imageResponse)
        {
        }
    }
}

namespace Nokia.Utilities.ImageCache
{
    using System;

    /// <summary>
    /// A request for an image by its source URL.
    /// </summary>
    public sealed class ImageCacheRequest
    {
        /// <summary>Gets or sets the URL of the image.</summary>
        public string Source { get; set; }

        /// <summary>Gets or sets a value indicating whether only an already stored copy may answer; nothing is downloaded.</summary>
        public bool FromCacheOnly { get; set; }

        /// <summary>Gets or sets a value indicating whether the image may be downloaded only over WiFi.</summary>
        public bool OnWifiOnly { get; set; }

        /// <summary>Gets or sets how long a download may take; TimeSpan.Zero keeps the request's own default.</summary>
        public TimeSpan Timeout { get; set; }
    }
}

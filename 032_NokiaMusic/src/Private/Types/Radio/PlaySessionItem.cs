namespace Nokia.Music.Private.Types.Radio
{
    using System;
    using System.Linq;
    using Newtonsoft.Json.Linq;
    using Nokia.Music.Internal;
    using Nokia.Music.Private.Types.Advertising.Vast;
    using Nokia.Music.Types;

    /// <summary>
    /// Represents a single item from the ads play session endpoint
    /// </summary>
    /// <typeparam name="T">Type of the Metadata being split </typeparam>
    public class PlaySessionItem<T> : IPlaySessionItem
    {
        /// <summary>
        /// Accessor function to get the source from within the Metadata
        /// </summary>
        private readonly Func<T, Uri> _sourceAccessor;

        /// <summary>
        /// Initializes a new instance of the PlaySessionItem class
        /// </summary>
        /// <param name="metadata">Item to split</param>
        /// <param name="sourceAccessor">Source access function</param>
        public PlaySessionItem(T metadata, Func<T, Uri> sourceAccessor)
        {
            Metadata = metadata;
            _sourceAccessor = sourceAccessor;
        }

        /// <summary>
        /// Gets the type specific metadata for this play session item
        /// </summary>
        public object Metadata { get; private set; }

        /// <summary>
        /// Gets the source for this play session item
        /// </summary>
        public Uri Source
        {
            get
            {
                // The accessor runs on every read, so Source always reflects the current metadata
                // and is not cached.
                return _sourceAccessor.Invoke((T)Metadata);
            }
        }

        /// <summary>
        /// Converts a JToken to an strongly typed item,
        /// </summary>
        /// <param name="item">json token to parse</param>
        /// <param name="settings">settings for the instance</param>
        /// <returns>IPlaySessionItem of the typeed item</returns>
        public static IPlaySessionItem FromJToken(JToken item, IMusicClientSettings settings)
        {
            // The "type" field selects the parser: "vast" items become ads and "musictrack" items
            // become products, and any other value throws.
            switch (item.Value<string>("type"))
            {
                case VastAd.Type:
                    return new PlaySessionItem<VastAd>(
                        VastAd.FromJToken(item), 
                        ad =>
                        {
                            // The source is the first media file of the first linear creative that
                            // has any media files.
                            var mediaFile = ad.Creatives
                                .Where(x => x.Linear != null)
                                .Select(x => x.Linear)
                                .Where(x => x.MediaFiles.Any())
                                .SelectMany(x => x.MediaFiles)
                                .FirstOrDefault();
                            return mediaFile != null ? mediaFile.Value : null;
                        });
                case "musictrack":
                    Product product = Product.FromJTokenPrivate(item, settings);
                    // For tracks, the standard source of the product is what gets played.
                    return new PlaySessionItem<Product>(product, prod => prod.StandardSource);
                default:
                    throw new IndexOutOfRangeException("Item type invalid. Cannot parse this to a PlaySessionItem");
            }
        }
    }
}

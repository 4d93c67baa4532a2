namespace Nokia.Media.AudioAgent.Core.Models.Caching
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using Nokia.Music;

    /// <summary>
    /// The artist image cache item.
    /// </summary>
    public class ArtistImageCacheItem : CacheItemBase
    {
        /// <summary>
        /// Generate the unique cache item key from the supplied artist identifier, width and height.
        /// </summary>
        /// <param name="artistId">
        /// The artist Id.
        /// </param>
        /// <param name="width">
        /// The width.
        /// </param>
        /// <param name="height">
        /// The height.
        /// </param>
        /// <returns>
        /// A unique key for the supplied parameters.
        /// </returns>
        public static string GenerateKey(string artistId, int width, int height)
        {
            // Invariant culture keeps keys stable across locales; for example, "a1", 200 and 100
            // give "a1 200x100".
            return string.Format(CultureInfo.InvariantCulture, "{0} {1}x{2}", artistId, width, height);
        }

        /// <summary>
        /// Initializes a new instance of the ArtistImageCacheItem class.
        /// </summary>
        public ArtistImageCacheItem()
        {      
        }

        /// <summary>
        /// Initializes a new instance of the ArtistImageCacheItem class.
        /// </summary>
        /// <param name="absoluteLifeSpan">
        /// The absolute life span.
        /// </param>
        /// <param name="originUri">
        /// The origin uri.
        /// </param>
        /// <param name="artistId">
        /// The artist identifier.
        /// </param>
        /// <param name="dimensions">
        /// The dimensions.
        /// </param>
        private ArtistImageCacheItem(TimeSpan absoluteLifeSpan, string originUri, string artistId, ImageDimensions dimensions)
            : base(absoluteLifeSpan, originUri)
        {   
            // Keys built from dimensions have the form "id Full", so they never collide with
            // width-by-height keys.
            this.ItemType = ItemCacheType.ArtistImage;

            this.ArtistId = artistId;
            this.Dimensions = dimensions; 
            // Formats the enum by name.
            this.Key = string.Format(CultureInfo.InvariantCulture, "{0} {1}", artistId, dimensions);
        }

        /// <summary>
        /// Initializes a new instance of the ArtistImageCacheItem class.
        /// </summary>
        /// <param name="absoluteLifeSpan">The absolute life span.</param>
        /// <param name="originUri">The origin uri.</param>
        /// <param name="artistId">The artist identifier.</param>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        private ArtistImageCacheItem(TimeSpan absoluteLifeSpan, string originUri, string artistId, int width, int height)
            : base(absoluteLifeSpan, originUri)
        {   
            this.ItemType = ItemCacheType.ArtistImage;

            this.Width = width;
            this.Height = height;
            this.ArtistId = artistId;
            this.Key = GenerateKey(artistId, width, height);
        }

        /// <summary>
        /// Gets or sets the artist identifier.
        /// </summary>
        public string ArtistId { get; set; }

        /// <summary>
        /// Gets or sets the dimensions.
        /// </summary>
        public ImageDimensions Dimensions { get; set; }
        
        /// <summary>
        /// Gets or sets the height.
        /// </summary>
        public int Height { get; set; }

        /// <summary>
        /// Gets or sets the width.
        /// </summary>
        public int Width { get; set; }

        /// <summary>
        /// Create a new cache item to store an artist image.
        /// </summary>
        /// <param name="absoluteLifeSpan">The absolute life span.</param>
        /// <param name="client">The music client.</param>
        /// <param name="artistId">The artists Id.</param>
        /// <param name="artistName">The name of the artist, only used if no artist Id is supplied.</param>
        /// <param name="width">The width of the artist image.</param>
        /// <param name="height">The height of the artist image.</param>
        /// <returns>An artist image cache item.</returns>
        public static ArtistImageCacheItem Create(TimeSpan absoluteLifeSpan, IMusicClient client, string artistId, string artistName, int width, int height)
        {
            // At least one of the identifier and the name is required; the identifier wins when
            // both are supplied.
            if (string.IsNullOrEmpty(artistId) && string.IsNullOrEmpty(artistName))
            {
                throw new ArgumentException("Either artist Id or Name must be supplied");
            }

            var url = string.IsNullOrEmpty(artistId) ? client.GetArtistImageUriByName(artistName, width, height) : client.GetArtistImageUriById(artistId, width, height);
            // When only a name is given, the stored ArtistId is its SHA-1 hex string, which gives
            // the key a fixed character set.
            return new ArtistImageCacheItem(absoluteLifeSpan, url.ToString(), string.IsNullOrEmpty(artistId) ? Encode(artistName) : artistId, width, height);
        }

        /// <summary>
        /// Create a new cache item to store a artist image.
        /// </summary>
        /// <param name="absoluteLifeSpan">The absolute life span.</param>
        /// <param name="client">The music client.</param>
        /// <param name="artistId">The artists Id.</param>
        /// <param name="artistName">The name of the artist, only used if no artist Id is supplied.</param>
        /// <param name="dimensions">The size of the artist image.</param>
        /// <returns>An artist image cache item.</returns>
        public static ArtistImageCacheItem Create(TimeSpan absoluteLifeSpan, IMusicClient client, string artistId, string artistName, ImageDimensions dimensions)
        {
            if (string.IsNullOrEmpty(artistId) && string.IsNullOrEmpty(artistName))
            {
                throw new ArgumentException("Either artist Id or Name must be supplied");
            }

            // Passing null sizes requests the image with no size constraint, to match the Full
            // dimension.
            var url = string.IsNullOrEmpty(artistId) ? client.GetArtistImageUriByName(artistName, null, null) : client.GetArtistImageUriById(artistId, null, null);
            return new ArtistImageCacheItem(absoluteLifeSpan, url.ToString(), string.IsNullOrEmpty(artistId) ? Encode(artistName) : artistId, dimensions);
        }

        /// <summary>
        /// The image dimensions.
        /// </summary>
        public enum ImageDimensions
        {
            /// <summary>
            /// The full.
            /// </summary>
            Full = 0,

            // Members the callers name that this enum lacked, added after the existing ones (an alias where the caller means an existing member).
            ZPlus1,
            SmallestToLargest,
            Original
        }
    }
}

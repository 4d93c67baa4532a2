namespace Nokia.Media.AudioAgent.Core.Models.Caching
{
    using System;
    using System.Security.Cryptography;
    using System.Text;

    /// <summary>
    /// The cache item base.
    /// </summary>
    public class CacheItemBase
    {
        /// <summary>
        /// Initializes a new instance of the CacheItemBase class.
        /// </summary>
        public CacheItemBase()
        {
            // A new item starts with one reference.
            this.ReferenceCount = 1;
        }

        /// <summary>
        /// Initializes a new instance of the CacheItemBase class.
        /// </summary>
        /// <param name="absoluteLifeSpan">
        /// The absolute life span.
        /// </param>
        /// <param name="originUri">
        /// The origin uri.
        /// </param>
        public CacheItemBase(TimeSpan absoluteLifeSpan, string originUri)
        {
            this.LifeSpan = absoluteLifeSpan;
            // The lifespan is measured from construction in UTC; the parameterless constructor
            // leaves CacheUpdatedTime at its minimum value.
            this.CacheUpdatedTime = DateTime.UtcNow;
            this.OriginUri = originUri;
            this.ReferenceCount = 1;
        }

        /// <summary>
        /// Gets or sets the cache updated time.
        /// </summary>
        public DateTime CacheUpdatedTime { get; set; }

        /// <summary>
        /// Gets or sets the cached uri.
        /// </summary>
        public string CachedUri { get; set; }

        /// <summary>
        /// Gets a value indicating whether expired.
        /// </summary>
        public bool Expired
        {
            get
            {
                // Absolute expiry, whatever the access time. An item created with a one-hour
                // LifeSpan expires one hour after CacheUpdatedTime.
                return DateTime.UtcNow > this.CacheUpdatedTime + this.LifeSpan;
            }
        }

        /// <summary>
        /// Gets or sets the item type.
        /// </summary>
        public ItemCacheType ItemType { get; set; }

        /// <summary>
        /// Gets or sets a key to be used to cache the item with.
        /// </summary>
        public virtual string Key { get; set; }

        /// <summary>
        /// Gets or sets the life span.
        /// The item will be refreshed after the life span has passed, regardless of access time.
        /// </summary>
        public TimeSpan LifeSpan { get; set; }

        /// <summary>
        /// Gets or sets the origin uri.
        /// </summary>
        public string OriginUri { get; set; }

        /// <summary>
        /// Gets or sets the reference count.
        /// </summary>
        public int ReferenceCount { get; set; }

        /// <summary>
        /// Encode an base string with SHA1 hash.
        /// </summary>
        /// <param name="input">The string to encode.</param>
        /// <returns>Encoded string.</returns>
        protected static string Encode(string input)
        {
            // A null or empty input maps to an empty string rather than a hash.
            if (string.IsNullOrEmpty(input))
            {
                return string.Empty;
            }

            var inputBytes = Encoding.UTF8.GetBytes(input);

            var hash = new SHA1Managed();
            var hashBytes = hash.ComputeHash(inputBytes);

            // The result is 40 uppercase hex characters, since SHA-1 gives 20 bytes and the dashes
            // are removed.
            return BitConverter.ToString(hashBytes).Replace("-", string.Empty);
        }
    }
}

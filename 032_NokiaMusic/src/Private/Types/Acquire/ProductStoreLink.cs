namespace Nokia.Music.Private.Types.Acquire
{
    /// <summary>
    /// Holds a link's target and its relation name.
    /// </summary>
    public sealed class ProductStoreLink
    {
        /// <summary>
        /// Gets or sets the href.
        /// </summary>
        /// <value>
        /// The href.
        /// </value>
        public string Href { get; set; }

        /// <summary>
        /// Gets or sets the rel.
        /// </summary>
        /// <value>
        /// The rel.
        /// </value>
        public string Rel { get; set; }
    }
}

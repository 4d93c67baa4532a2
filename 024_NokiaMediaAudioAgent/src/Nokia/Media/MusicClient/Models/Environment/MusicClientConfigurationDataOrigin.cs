namespace Nokia.Media.MusicClient.Models.Environment
{
    /// <summary>
    /// Values are fixed integers, probably stored, so they must not be renumbered.
    /// </summary>
    public enum MusicClientConfigurationDataOrigin
    {
        /// <summary>
        /// Using defaults as no data was available.
        /// </summary>
        Defaults = 0,

        /// <summary>
        /// Data came from application resource.
        /// </summary>
        Resource = 1,

        /// <summary>
        /// Data loaded from cache.
        /// </summary>
        Cached = 2,

        /// <summary>
        /// Configuration provided by remote service.
        /// </summary>
        Service = 3,

        /// <summary>
        /// Data downloaded from subscription.
        /// <remarks>E.g. From IPS.</remarks>
        /// </summary>
        Subscription = 4,

        // Members the callers name that this enum lacked, added after the existing ones (an alias where the caller means an existing member).
        Cache = Cached,
        Default = Defaults,
        Preload = Resource,
        Remote = Service
    }
}

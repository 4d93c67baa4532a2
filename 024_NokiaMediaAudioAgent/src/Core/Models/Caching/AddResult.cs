namespace Nokia.Media.AudioAgent.Core.Models.Caching
{
    /// <summary>
    /// The outcome of adding an item to the media cache.
    /// </summary>
    public enum AddResult
    {
        /// <summary>
        /// The item was already cached, so no download took place.
        /// </summary>
        AlreadyInCache,

        DownloadFailed,
        
        RefreshFailed,
        
        Success,

        // Members the callers name that this enum lacked, added after the existing ones (an alias where the caller means an existing member).
        Added = Success,
        Cached = AlreadyInCache,
        AlreadyExists = AlreadyInCache,
        Failed = DownloadFailed
    }
}

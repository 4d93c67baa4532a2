namespace Nokia.Music.Private.Types.Config
{
    public enum TrackDownloadMechanism
    {
        /// <summary>
        /// None is 0, so an unset value means no download mechanism.
        /// </summary>
        None = 0,
        Api = 1,
        // Members the callers name that this enum lacked, added after the existing ones.
        Store = 2
    }
}

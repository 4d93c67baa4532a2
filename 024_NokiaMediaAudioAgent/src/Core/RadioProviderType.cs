namespace Nokia.Media.AudioAgent.Core
{
    /// <summary>
    /// Specifies the type of radio provider
    /// </summary>
    public enum RadioProviderType
    {
        /// <summary>
        /// None is pinned to zero so that a default or unset stored value reads as no provider.
        /// </summary>
        None = 0,
        Mix,
        Artist,
        Preview,
        PlayMe,

        // Members the callers name that this enum lacked, added after the existing ones (an alias where the caller means an existing member).
        NMStreaming,
        Track,
        ArtistRadio = Artist,
        PreviewList = Preview,
        SongGarvaTo = PlayMe
    }
}

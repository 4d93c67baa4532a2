namespace Nokia.Media.AudioAgent.Core
{
    /// <summary>
    /// Specifies the type of track playback
    /// </summary>
    public enum RadioPlaybackMode
    {
        /// <summary>
        /// None stays the default value; stations and fetch filters use these modes to keep
        /// streamed and offline tracks apart.
        /// </summary>
        None,

        /// <summary>
        /// Play the track as a stream from the service
        /// </summary>
        Streaming,

        /// <summary>
        /// Play the local cached file
        /// </summary>
        Offline,

        /// <summary>
        /// Preview mode
        /// </summary>
        Preview,

        // Members the callers name that this enum lacked, added after the existing ones (an alias where the caller means an existing member).
        ArtistRadio,
        FullLengthClip
    }
}

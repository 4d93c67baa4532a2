namespace Nokia.Media.AudioAgent.Core
{
    /// <summary>
    /// The mode of playback repeat
    /// </summary>
    public enum RepeatMode
    {
        /// <summary>
        /// Loop through all tracks
        /// </summary>
        Complete,

        /// <summary>
        /// Repeat the current track only
        /// </summary>
        Single,

        // Members the callers name that this enum lacked, added after the existing ones (an alias where the caller means an existing member).
        None,
        One = Single
    }
}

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
        Single
    }
}

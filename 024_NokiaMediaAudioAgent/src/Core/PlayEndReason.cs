namespace Nokia.Media.AudioAgent.Core
{
    /// <summary>
    /// The reason playback stopped
    /// </summary>
    /// <remarks>Used for analytics purposes as it influences completion/percentage played - these values are used for analytics so don't modify!</remarks>
    public enum PlayEndReason : int
    {
        /// <summary>
        /// Local playback just stopped
        /// </summary>
        Natural = 0,

        /// <summary>
        /// Skip occurred either because of the skip endpoint being called, or the user skipping
        /// </summary>
        Skipped,

        /// <summary>
        /// Interruption to playback, but not due to the user or a skip, such as telephony or app close
        /// </summary>
        Interrupted,

        // Members the callers name that this enum lacked, added after the existing ones (an alias where the caller means an existing member).
        TrackEnded = Natural,
        Completed = Natural
    }
}

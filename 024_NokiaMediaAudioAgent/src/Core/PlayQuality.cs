namespace Nokia.Media.AudioAgent.Core
{
    /// <summary>
    /// The quality of playback requested/achieved
    /// </summary>
    public enum PlayQuality
    {
        /// <summary>
        /// Local marks playback of a file on the device rather than a stream at either quality.
        /// </summary>
        Standard,
        High,
        Local
    }
}

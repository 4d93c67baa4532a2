namespace Nokia.Music.Client.Droid.ClientSpecific
{
    /// <summary>
    /// Enum describing the possible states of an Android player error.
    /// </summary>
    public enum AndroidPlayerErrorState
    {
        /// <summary>
        /// Unknown error.
        /// </summary>
        Unknown = -1,

        /// <summary>
        /// Bad rtsp description, or incorrect mp3 format.
        /// </summary>
        MediaNotValid = 200,

        /// <summary>
        /// Media server died, likely a badly formed stream.  Expect an OnPlaybackComplete event.
        /// </summary>
        MediaServerDied = 100,

        /// <summary>
        /// Stream timed out, or bad stream.
        /// </summary>
        MediaTimedOut = -110,

        /// <summary>
        /// File or network related opearation errors.
        /// </summary>
        FileOrNetworkOperationError = -1004,

        /// <summary>
        /// Bit stream is not conforming to the related coding standard or file spec.
        /// </summary>
        MediaMalformed = -1007,

        /// <summary>
        /// Bit stream is conforming to the related coding standard or file spec, but 
        /// the media framework does not support the feature.
        /// </summary>
        MediaUnsupported = -1010,
    }
}

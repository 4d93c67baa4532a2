namespace Nokia.Media.AudioAgent.Core
{
    /// <summary>
    /// The type of radio error
    /// </summary>
    public enum RadioError
    {
        /// <summary>
        /// None means no error, so it is the default value of an unset field and must stay first.
        /// </summary>
        None,
        ServiceUnavailable,
        StreamingRestricted,
        RadioStationExpired,
        NetworkUnavailable,
        NetworkLimited,
        RadioStationNotAvailable,
        OfflineTrackNotPresent,
        DataError,
        NoTracks,
        BadRequest,
        TrackMissing,
        BackgroundAudioError
    }
}

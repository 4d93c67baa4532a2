/*
 * Lists the radio error kinds; the later names include aliases that share the numeric value of an
 * existing member.
 */
namespace Nokia.Media.AudioAgent.Core
{
    /// <summary>
    /// The type of radio error
    /// </summary>
    public enum RadioError
    {
        /// <summary>
        /// None is the default value, so an unset RadioError reads as no error, and NoError is the
        /// same value.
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
        BackgroundAudioError,

        // Members the callers name that this enum lacked, added after the existing ones (an alias where the caller means an existing member).
        ApplicationError,
        BadResponse,
        CouldNotLoadMusicClipsManifest,
        DeviceOffline,
        Generic,
        InvalidStation,
        MinimumTracksRequired,
        MusicQueueCreationFailed,
        NetworkFailure,
        NothingToDownload,
        PlaylistProviderFailure,
        SeekOutOfRange,
        NoError = None,
        RadioStreamingRestricted = StreamingRestricted,
        OfflineInstanceExpired = RadioStationExpired,
        NetworkIsOffline = NetworkUnavailable,
        NoNetwork = NetworkUnavailable,
        /// <summary>
        /// NoConnection and OfflineStationTracksUnavailable equal DeviceOffline, not
        /// NetworkUnavailable like NoNetwork and Connection, so the two groups compare unequal.
        /// </summary>
        NoConnection = DeviceOffline,
        OfflineStationTracksUnavailable = DeviceOffline,
        Connection = NetworkUnavailable,
        NetworkIsLimited = NetworkLimited,
        StationNoLongerAvailable = RadioStationNotAvailable,
        /// <summary>
        /// NoStream and StationNoLongerAvailable both equal RadioStationNotAvailable.
        /// </summary>
        NoStream = RadioStationNotAvailable,
        PlaybackServiceUnavailable = BackgroundAudioError,
        BackgroundAudioFailure = BackgroundAudioError,
        StationHasNoTracks = NoTracks,
        ServiceIssue = ServiceUnavailable
    }
}

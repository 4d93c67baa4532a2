/*
 * Player error states, with None as zero. The later names are aliases that share the numbers of
 * earlier members, so a value cannot tell an alias from its target.
 */
namespace GarvaTo.Features.Player
{
    public enum ErrorState
    {
        /// <summary>
        /// None is zero, so default(ErrorState) is None, and NoError and Success are too.
        /// </summary>
        None = 0,
        UnexpectedPlayerIssue,
        NotConnected,
        ServiceIssue,
        LimitedConnectivity,
        SslError,
        DiskFullError,
        InvalidMix,
        AccessDenied,
        AgeRestricted,
        BackupOfflineMix,
        StreamExpired,
        StreamFormatInvalid,
        Configuration,
        // Members the callers name that this enum lacked, added after the existing ones: each is the state above that
        // its callers produce or show it for; AuthenticationError and TermsNotAccepted, which none of them is, keep
        // values of their own.
        AuthenticationError = 14,
        /// <summary>
        /// Aliases compare equal to their targets: ErrorState.NoNetwork ==
        /// ErrorState.LimitedConnectivity, both 4. A switch cannot hold case labels for both, since
        /// duplicate values fail to compile.
        /// </summary>
        AuthorisationError = AccessDenied,
        AutoOffline = BackupOfflineMix,
        AutoPlayingOffline = BackupOfflineMix,
        ConnectionFailed = NotConnected,
        ConnectionProblem = LimitedConnectivity,
        ControlServiceUnavailable = LimitedConnectivity,
        DataError = UnexpectedPlayerIssue,
        DiskFull = DiskFullError,
        /// <summary>
        /// Enum.ToString on a value with several names, such as 2, may return any of them, so logs
        /// can show NetworkOffline for NotConnected.
        /// </summary>
        FailedNoNetwork = NotConnected,
        Forbidden = ServiceIssue,
        IncorrectSetting = SslError,
        InvalidSecurityCertificate = SslError,
        MissingRequest = NotConnected,
        NativePlayer = StreamFormatInvalid,
        NetworkNotAvailable = NotConnected,
        NetworkOffline = NotConnected,
        NetworkUnavailable = NotConnected,
        NoConnection = LimitedConnectivity,
        NoConnectivity = NotConnected,
        NoContent = InvalidMix,
        NoError = None,
        NoInternetConnection = NotConnected,
        NoNetwork = LimitedConnectivity,
        NoResultsForSelectedSeed = ServiceIssue,
        NoServerResponse = ServiceIssue,
        NoTracksAvailableDueToOffline = NotConnected,
        Playable = UnexpectedPlayerIssue,
        PlaybackLicenseError = LimitedConnectivity,
        PlaybackNoLicenceError = NotConnected,
        PlaybackPlayingOfflineError = BackupOfflineMix,
        RemoteServiceError = LimitedConnectivity,
        ServerError = NotConnected,
        ServerNotResponding = LimitedConnectivity,
        ServiceConfigurationError = UnexpectedPlayerIssue,
        SoundError = NotConnected,
        Success = None,
        TechnicalIssues = ServiceIssue,
        /// <summary>
        /// TermsNotAccepted, like AuthenticationError at 14, holds a value no other member uses.
        /// </summary>
        TermsNotAccepted = 49,
        WrongTimeDate = SslError
    }
}

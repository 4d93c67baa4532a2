namespace GarvaTo.Features.Player
{
    /// <summary>
    /// None is 0, so a default value means there is no error.
    /// </summary>
    public enum ErrorState
    {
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
        /// <summary>
        /// Reported when playback has switched to the backup offline mix.
        /// </summary>
        BackupOfflineMix,
        StreamExpired,
        StreamFormatInvalid,
        Configuration,
        // Members the callers name that this enum lacked, added after the existing ones.
        AuthenticationError = 14,
        AuthorisationError = 15,
        AutoOffline = 16,
        AutoPlayingOffline = 17,
        ConnectionFailed = 18,
        ConnectionProblem = 19,
        ControlServiceUnavailable = 20,
        DataError = 21,
        DiskFull = DiskFullError,
        FailedNoNetwork = 22,
        Forbidden = 23,
        IncorrectSetting = 24,
        InvalidSecurityCertificate = 25,
        MissingRequest = 26,
        NativePlayer = 27,
        NetworkNotAvailable = 28,
        NetworkOffline = 29,
        NetworkUnavailable = 30,
        NoConnection = 31,
        NoConnectivity = 32,
        NoContent = 33,
        NoError = None,
        NoInternetConnection = 34,
        NoNetwork = 35,
        NoResultsForSelectedSeed = 36,
        NoServerResponse = 37,
        NoTracksAvailableDueToOffline = 38,
        Playable = 39,
        PlaybackLicenseError = 40,
        PlaybackNoLicenceError = 41,
        PlaybackPlayingOfflineError = 42,
        RemoteServiceError = 43,
        ServerError = 44,
        ServerNotResponding = 45,
        ServiceConfigurationError = 46,
        SoundError = 47,
        Success = None,
        TechnicalIssues = 48,
        TermsNotAccepted = 49,
        WrongTimeDate = 50
    }
}

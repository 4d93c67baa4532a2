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
        StreamFormatInvalid
    }
}

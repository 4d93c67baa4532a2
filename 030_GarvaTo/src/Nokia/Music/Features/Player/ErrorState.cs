namespace Nokia.Music.Features.Player
{
    /// <summary>
    /// Player error categories; None means there is no error.
    /// </summary>
    public enum ErrorState
    {
        None,
        Unexpected,
        NotConnected,
        ServiceIssue,
        LimitedConnectivity,
        SslError,
        DiskFullError,
        InvalidMix, 
        AccessDenied,
        AgeRestricted
    }
}

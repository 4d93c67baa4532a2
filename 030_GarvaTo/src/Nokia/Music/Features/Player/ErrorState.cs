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
        AgeRestricted,

        /// <summary>
        /// Sign-in was refused for the given credentials.
        /// </summary>
        AuthenticationFailed,

        // The names the view models' error dialogs use for the states above.
        NetworkIssueNoConnection = NotConnected,
        NetworkIssueNoInternetConnection = LimitedConnectivity,
        GeneralServerError = ServiceIssue,
        InvalidSSLCertificateDate = SslError,
        DiskFull = DiskFullError,
        Unauthorized = AccessDenied,
        // Members the callers name that this enum lacked, added after the existing ones.
        RemoteSource = 11,
        CodecError = 12,
        NoError = None,
        NoNetwork = NotConnected,
        NetworkError = LimitedConnectivity,
    }
}

namespace Nokia.Music.Features.Account
{
    /// <summary>
    /// Outcome of an authentication attempt; only Ok means the device is authenticated.
    /// </summary>
    public enum AuthStatus
    {
        /// <summary>
        /// No error, device authenticated.
        /// </summary>
        Ok,

        /// <summary>
        /// Auth not attempted, callee should make appropriate call.
        /// </summary>
        External,

        /// <summary>
        /// Failed to authenticate.
        /// </summary>
        Fail,

        /// <summary>
        /// No network detected
        /// </summary>
        NoNetwork,

        /// <summary>
        /// Have network access but telemetry data [e.g. device ID] is not available.
        /// </summary>
        LimitedNetwork,

        /// <summary>
        /// Device clock is an invalid GMT
        /// </summary>
        SslError,

        /// <summary>
        /// Connection with server failed.
        /// </summary>
        ServiceError,

        /// <summary>
        /// User cancelled authentication
        /// </summary>
        Cancelled,

        /// <summary>
        /// Access denied
        /// </summary>
        AccessDenied,

        /// <summary>
        /// User age is under country age limitation
        /// </summary>
        AgeRestricted,

        /// <summary>
        /// The service reported the failure itself (an error it handled), possibly with an error
        /// code.
        /// </summary>
        HandledServerSideError,

        // The names the view models' error dialogs use for the statuses above.
        FailedNetworkUnavailableNoAccessTokenAvailable = NoNetwork,
        FailedNetworkIssueNetworkCommunicationError = LimitedNetwork,
        InvalidSslCertificateDate = SslError,
        FailedServerCommunicationError = ServiceError,
        Unauthorized = AccessDenied,
        AuthenticationFailed = Fail,
        // Members the callers name that this enum lacked, added after the existing ones.
        Success = Ok,
        OtherError = Fail,
        NoInternet = NoNetwork,
        NotTrustedServer = SslError,
        UserNotAuthorised = AccessDenied,
        UserIsNotOldEnough = AgeRestricted,
        UserNotAuthenticated = Cancelled,
    }
}

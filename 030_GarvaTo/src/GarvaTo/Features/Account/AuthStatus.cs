namespace GarvaTo.Features.Account
{
    /// <summary>
    /// Ok is zero, so a default-constructed status reads as success.
    /// </summary>
    public enum AuthStatus
    {
        Ok,
        External,
        Fail,
        NoNetwork,
        LimitedNetwork,
        SslError,
        ServiceError,
        Cancelled,
        AccessDenied,
        AgeRestricted,
        Disallowed,
        OK = Ok,
        // Members the callers name that this enum lacked, added after the existing ones.
        Cancel = Cancelled,
        ConnectionFailed = 11,
        ContinuationRequired = 12,
        GeneralFailure = Fail,
        HttpStatusForbidden = 13,
        InProgress = 14,
        InvalidAge = AgeRestricted,
        InvalidCredentials = 15,
        ServiceFailed = ServiceError,
        SslTrustFailure = SslError,
        Success = Ok,
        SystemDateSet = 16,
        Unauthorised = 17,
        UnknownError = 18,
        UserCanceled = Cancelled,
        WebError = 19
    }
}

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
        // Members the callers name that this enum lacked, added after the existing ones: each is the status above that
        // its callers produce or handle it for; HttpStatusForbidden and InvalidCredentials, which none of them is,
        // keep values of their own.
        Cancel = Cancelled,
        ConnectionFailed = NoNetwork,
        ContinuationRequired = External,
        GeneralFailure = Fail,
        HttpStatusForbidden = 13,
        InProgress = External,
        InvalidAge = AgeRestricted,
        InvalidCredentials = 15,
        ServiceFailed = ServiceError,
        SslTrustFailure = SslError,
        Success = Ok,
        SystemDateSet = SslError,
        Unauthorised = AccessDenied,
        UnknownError = Fail,
        UserCanceled = Cancelled,
        WebError = Fail
    }
}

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
    }
}

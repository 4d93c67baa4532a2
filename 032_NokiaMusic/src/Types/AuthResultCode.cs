/*
 * Result codes for an authorization attempt, covering success, cancellation, access and scope
 * errors, refresh failure, a missing cached token and an attempt still in progress.
 */
namespace Nokia.Music.Types
{
    public enum AuthResultCode
    {
        Unknown = 0,
        Success = 1,
        Cancelled = 2,
        AccessDenied = 3,
        UnauthorizedClient = 4,
        InvalidScope = 5,
        ServerError = 6,
        FailedToRefresh = 7,
        NoCachedToken = 8,
        InProgress = 9
    }
}

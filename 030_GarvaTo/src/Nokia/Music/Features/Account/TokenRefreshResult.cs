namespace Nokia.Music.Features.Account
{
    /// <summary>
    /// NotSet distinguishes "not yet checked" from a real outcome.
    /// </summary>
    public enum TokenRefreshResult
    {
        NotSet,
        NoRefreshRequired,
        RefreshSucceeded,
        RefreshFailed,

        // The tablet app's names (appended): nothing to refresh, not needed yet, refreshed, failed.
        Ignored = NotSet,
        NotNeeded = NoRefreshRequired,
        Succeeded = RefreshSucceeded,
        Failed = RefreshFailed
    }
}

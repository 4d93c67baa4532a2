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
        RefreshFailed
    }
}

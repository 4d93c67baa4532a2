namespace Nokia.Music.Features.Account
{
    /// <summary>
    /// None is the default before any purchase is attempted.
    /// </summary>
    public enum SubscriptionTransactionState
    {
        None,
        Processing,
        Failed,
        Complete,

        // The names the tablet app uses (appended): a transaction under way, not known yet, failed.
        Working = Processing,
        Unknown = None,
        Error = Failed
    }
}

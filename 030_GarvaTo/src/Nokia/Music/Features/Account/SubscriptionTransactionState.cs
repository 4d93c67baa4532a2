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
        Complete
    }
}

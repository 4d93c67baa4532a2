/*
 * Progress of a subscription purchase transaction: none, processing, failed or complete.
 */
namespace Nokia.Music.Features.Account.Subscriptions
{
    public enum SubscriptionTransactionState
    {
        None,
        Processing,
        Failed,
        Complete
    }
}

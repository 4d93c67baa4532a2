namespace Nokia.Payments.Deprecated.Subscription
{
    /// <summary>
    /// Delegate for subscription transactions.
    /// </summary>
    /// <param name="subscriptionTransaction">A subscription transaction.</param>
    public delegate void SubscriptionTransactionDelegate(SubscriptionTransaction subscriptionTransaction);
}

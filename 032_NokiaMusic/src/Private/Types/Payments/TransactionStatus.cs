namespace Nokia.Music.Private.Types.Payments
{
    /// <summary>
    /// The state of a payment transaction as the service reports it while it is polled.
    /// </summary>
    public enum TransactionStatus
    {
        Unknown,
        Pending,
        Confirmed,
        Failed,
        Cancelled,
    }
}

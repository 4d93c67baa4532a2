namespace Nokia.Payments.Deprecated.Subscription
{
    /// <summary>
    /// Delegate for transaction status.
    /// </summary>
    /// <param name="transactionStatus">A transaction status.</param>
    public delegate void TransactionStatusDelegate(TransactionStatus transactionStatus);
}

namespace Nokia.Payments.Deprecated.Provider
{
    /// <summary>
    /// Payment status.
    /// </summary>
    public enum PaymentStatus
    {
        /// <summary>No status required.</summary>
        None = 0,

        /// <summary>Payment cancelled</summary>
        Cancelled,

        /// <summary>Payment completed</summary>
        Completed,

        /// <summary>Payment failed</summary>
        Failed
    }
}

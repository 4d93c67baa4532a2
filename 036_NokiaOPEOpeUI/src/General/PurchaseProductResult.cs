namespace Nokia.OPE.OpeUI.General
{
    /// <summary>
    /// Enumeration values representing the transaction status
    /// </summary>
    public enum PurchaseProductResult
    {
        /// <summary>
        /// User cancels payment
        /// </summary>
        Cancelled,

        /// <summary>
        /// The transaction has been completed
        /// </summary>
        Completed,

        /// <summary>
        /// The transaction has failed
        /// </summary>
        Failed,

        /// <summary>
        /// Required parameters for the current transaction are missing
        /// </summary>
        /// <remarks>
        /// This should be treated as a failed transaction
        /// </remarks>
        MissingRequiredParameters,

        /// <summary>
        /// There was an error when authenticating with Nokia Account Service
        /// </summary>
        /// <remarks>
        /// This should be treated as a failed transaction
        /// </remarks>
        SsoAuthenticationError
    }
}

namespace Nokia.Payments.Deprecated.Subscription
{
    /// <summary>
    /// Enum to describe the state of a current transaction, assumptions are detailed here:
    /// </summary>
    public enum TransactionStatus
    {
        /// <summary>No status required.</summary>
        None,

        /// <summary>
        /// A transaction has been initiated for the provided user and product pair
        /// STATE - No SubscriptionTransaction for User and Product pairing in collection AND does not exist in local storage.
        ///         OR No SubscriptionTransaction for User, Product and PaymentProduct pairing in collection AND does not exist in local storage.
        /// </summary>
        Initiated,

        /// <summary>
        /// Transaction initialisation failed, currently we are assuming that the local storage is clean and retrying the transaction from scratch. In the
        /// future we might allow the local storage to determine retry - something to think about!
        /// STATE - Initiated with either error after call to GetSubscription or a failed call.
        /// </summary>
        InitialisationFailed,

        /// <summary>
        /// Payment has been initiated for the provided user, current local storage can be cleared as there is no transaction information
        /// that we care about now, polling will take control of the album restoration.
        /// STATE - Payment has been initiated, normally after a NK_202_PaymentProductSelectionRequired returned from GetSubscription.
        /// </summary>
        PaymentInitiated,

        /// <summary>
        /// When the payment has completed successfully the local storage will be updated with the transaction id - this allows for polling 
        /// to recover if needed.
        /// </summary>
        PaymentComplete,

        /// <summary>
        /// When the payment has been cancelled or failed, halt transaction and destroy local storage information.
        /// STATE - Payment failed or has been cancelled, don't continue the operation, clear local storage if there is anything in there.
        /// </summary>
        PaymentFailedOrCancelled,

        /// <summary>
        /// Indicates polling has reported a failure, don't progress any further, however keep the data in local storage for a future retry.
        /// STATE - Polling returned a response, which was unsuccessful, don't retry polling (might be we have a crazy polling retry count and
        ///         we assume can only retry once for example.
        /// </summary>
        PollingFailed,

        /// <summary>
        /// Polling returned success, remove local storage transaction information.
        /// STATE - Polling completed, operation completed so just don't worry about polling.
        /// </summary>
        Completed
    }
}

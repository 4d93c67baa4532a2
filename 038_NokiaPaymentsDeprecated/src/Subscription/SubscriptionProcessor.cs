namespace Nokia.Payments.Deprecated.Subscription
{
    using System;
    using System.Collections.Generic;
    using System.Net;
    using System.Threading.Tasks;
    using Nokia.Music;
    using Nokia.Music.Private;
    using Nokia.Music.Private.Types.Account;
    using Nokia.Payments.Deprecated.Provider;
    using Nokia.Utilities.Logging;
    using Nokia.Utilities.Serialisation;

    /// <summary>
    /// Subscription processor class
    /// </summary>
    public class SubscriptionProcessor : ISubscriptionProcessor
    {
        /// <summary>
        /// Default packshot
        /// </summary>
        private const string DefaultPackShot = "/Nokia.Payments.Deprecated;component/resources/GarvaTo-120x120.png";

        /// <summary>Local storage extension.</summary> 
        private const string LocalStorageExtension = "subscription";

        /// <summary>Local storage folder prefix.</summary>
        private const string LocalStorageFolderPrefix = "shared/subscriptions";

        /// <summary>Music client factory.</summary>
        private readonly IMusicClientFactory _musicClientFactory;

        /// <summary>Payment provider.</summary>
        private readonly IPaymentProvider _paymentProvider;

        /// <summary>Serialiser.</summary>
        private readonly ISerialiser _serialiser;

        /// <summary>Subscription polling provider.</summary>
        private readonly ISubscriptionPollingProvider _subscriptionPollingProvider;

        /// <summary>Subscription transaction collection.</summary>
        private readonly IList<SubscriptionTransaction> _subscriptionTransactions;

        /// <summary>Current User id.</summary>
        private Guid _currentUserId;

        /// <summary>Subscription polling.</summary>
        private ISubscriptionPolling _subscriptionPolling;

        /// <summary>
        /// Occurs when a transaction status has been changed.
        /// </summary>
        public event SubscriptionTransactionDelegate StatusChanged;

        /// <summary>Initializes a new instance of the <see cref="SubscriptionProcessor" /> class.</summary>
        /// <param name="musicClientFactory">Music client factory.</param>
        /// <param name="serialiser">Serialiser.</param>
        /// <param name="paymentProvider">Payment provider.</param>
        /// <param name="subscriptionPollingProvider">Subscription polling provider.</param>
        public SubscriptionProcessor(IMusicClientFactory musicClientFactory, ISerialiser serialiser,
            IPaymentProvider paymentProvider, ISubscriptionPollingProvider subscriptionPollingProvider)
        {
            _musicClientFactory = musicClientFactory;
            _serialiser = serialiser;
            _subscriptionPollingProvider = subscriptionPollingProvider;
            _paymentProvider = paymentProvider;
            // The handler is attached before any purchase starts, so no payment status event can
            // arrive unobserved.
            _paymentProvider.StatusChanged += PaymentProviderOnStatusChanged;
            _subscriptionTransactions = new List<SubscriptionTransaction>();
            // Transactions saved on an earlier run are loaded here, so a purchase stopped after
            // payment can be resumed through Process.
            Deserialise();
        }

        /// <summary>
        /// Gets the state of the transaction for the provided user id and product id.
        /// </summary>
        /// <param name="userId">The user's id.</param>
        /// <param name="offeringId">The product's id.</param>
        /// <returns>The transaction status.</returns>
        public TransactionStatus GetStateForUser(Guid userId, string offeringId)
        {
            var subscription = _subscriptionTransactions.GetSubscription(userId, offeringId);
            return subscription == null ? TransactionStatus.None : subscription.Status;
        }

        /// <summary>
        /// Processes the subscription with the given user and product information.
        /// 
        /// If there is a transaction with PaymentComplete or PollingFailed state for the given user id and product id, the current purchase flow is
        /// continued from polling.
        /// 
        /// If there is a transaction with any other state for the given user id and product id, the subscription is acquired again.
        /// 
        /// Otherwise the subscription is process from the start.
        /// </summary>
        /// <param name="userId">The user id</param>
        /// <param name="productInfo">The product information</param>
        public void Process(Guid userId, ProductInfo productInfo)
        {
            // The payment handler looks transactions up by this field, so it acts for the user of
            // the most recent Process call.
            _currentUserId = userId;
            var subscriptionTransaction = _subscriptionTransactions.GetSubscription(userId, productInfo.Id);
            if (subscriptionTransaction != null)
            {
                // Payment already went through in these states, so only the server confirmation is
                // checked again and the purchase is not acquired a second time.
                if (subscriptionTransaction.Status == TransactionStatus.PaymentComplete || subscriptionTransaction.Status == TransactionStatus.PollingFailed)
                {
                    StartPolling(subscriptionTransaction);
                }
                else
                {
                    // In any other state, the existing object is reused and the purchase is
                    // acquired again from the start.
                    Task.Run(() => AcquireSubscriptionAsync(subscriptionTransaction));
                }

                return;
            }

            subscriptionTransaction = new SubscriptionTransaction { UserId = userId, ProductInfo = productInfo };
            // The transaction must be in the collection before the task starts, because
            // AcquireSubscriptionCompleted throws if it cannot find it.
            _subscriptionTransactions.Add(subscriptionTransaction);
            Task.Run(() => AcquireSubscriptionAsync(subscriptionTransaction));
        }

        /// <summary>
        /// Removes the subscription transaction from local storage.
        /// </summary>
        /// <param name="userId">The user id.</param>
        /// <param name="offeringId">The product id.</param>
        public void RemoveTransaction(Guid userId, string offeringId)
        {
            var subscriptionTransaction = _subscriptionTransactions.GetSubscription(userId, offeringId);
            if (subscriptionTransaction != null)
            {
                // This removes the transaction from memory only and does not delete any saved
                // file.
                _subscriptionTransactions.Remove(subscriptionTransaction);
            }
        }

        /// <summary>
        /// Generate the transaction filename.
        /// </summary>
        /// <param name="subscriptionTransaction">The subscription transaction.</param>
        /// <returns>A filename.</returns>
        private static string GenerateTransactionFilename(SubscriptionTransaction subscriptionTransaction)
        {
            // For example, this produces
            // "shared/subscriptions/{UserId}-{ProductInfo.Id}.subscription", so each user and
            // product pair has at most one file.
            return string.Format("{0}/{1}-{2}.{3}", LocalStorageFolderPrefix, subscriptionTransaction.UserId, subscriptionTransaction.ProductInfo.Id, LocalStorageExtension);
        }

        /// <summary>
        /// Takes the control of a subscription transaction.
        /// </summary>
        /// <param name="subscriptionTransaction">The subscription transaction.</param>
        /// <returns>A task object.</returns>
        private async Task AcquireSubscriptionAsync(SubscriptionTransaction subscriptionTransaction)
        {
            subscriptionTransaction.Status = TransactionStatus.Initiated;
            // Initiated is reported before the network call, so the app can show progress while
            // the request is pending.
            RaiseStatusChanged(subscriptionTransaction);
            var client = _musicClientFactory.Create();
            var response = await client.AcquireSubscriptionAsync(subscriptionTransaction.ProductInfo.Id);
            AcquireSubscriptionCompleted(subscriptionTransaction.UserId, subscriptionTransaction.ProductInfo.Id, response);
        }

        /// <summary>
        /// Handles the AcquireSubscriptionCompleted event.
        /// </summary>
        /// <param name="userId">The user id of the acquire request.</param>
        /// <param name="offeringId">The subscription id.</param>
        /// <param name="response">Acquire subscription response.</param>
        private void AcquireSubscriptionCompleted(Guid userId, string offeringId, Response<AcquireSubscriptionResponse> response)
        {
            // The transaction is looked up again by the user of the request and the offering id
            // rather than passed in.
            var subscriptionTransaction = _subscriptionTransactions.GetSubscription(userId, offeringId);
            if (subscriptionTransaction == null)
            {
                Logger.Error(this, "AcquireSubscriptionCompleted|not in collection for product: {0}", offeringId);
                throw new Exception("Subscription transaction not in collection");
            }

            switch (response.StatusCode)
            {
                case HttpStatusCode.OK:
                    // OK means the service granted the subscription without a payment, so the flow
                    // ends here.
                    subscriptionTransaction.Status = TransactionStatus.Completed;
                    _subscriptionTransactions.Remove(subscriptionTransaction);
                    DestroySerialisedFile(subscriptionTransaction);
                    RaiseStatusChanged(subscriptionTransaction);
                    break;

                case HttpStatusCode.Accepted:
                    if (string.IsNullOrEmpty(subscriptionTransaction.ProductInfo.ImageUrl))
                    {
                        subscriptionTransaction.ProductInfo.ImageUrl = DefaultPackShot;
                    }

                    // PaymentProductId must be set before Launch, because payment status events
                    // are matched to transactions by this id.
                    subscriptionTransaction.ProductInfo.PaymentProductId = response.Result.PaymentProductId;
                    subscriptionTransaction.TransactionId = response.Result.TransactionId;
                    subscriptionTransaction.Status = TransactionStatus.PaymentInitiated;
                    RaiseStatusChanged(subscriptionTransaction);
                    _paymentProvider.Initialise();
                    _paymentProvider.Launch(subscriptionTransaction.ProductInfo, subscriptionTransaction);
                    break;

                case HttpStatusCode.Conflict:
                    // These two conflicts mean the user already holds the subscription, so they
                    // are treated as completed. Any other conflict is a failure.
                    if (response.Result.ConflictType == SubscriptionConflictType.AlreadyInCollection ||
                        response.Result.ConflictType == SubscriptionConflictType.RefreshMusicPass)
                    {
                        subscriptionTransaction.Status = TransactionStatus.Completed;
                        _subscriptionTransactions.Remove(subscriptionTransaction);
                        DestroySerialisedFile(subscriptionTransaction);
                        RaiseStatusChanged(subscriptionTransaction);
                    }
                    else
                    {
                        // After a failure, the transaction stays in the collection, so the next
                        // Process call acquires it again.
                        subscriptionTransaction.Status = TransactionStatus.InitialisationFailed;
                        RaiseStatusChanged(subscriptionTransaction);
                    }

                    break;

                default:
                    subscriptionTransaction.Status = TransactionStatus.InitialisationFailed;
                    RaiseStatusChanged(subscriptionTransaction);
                    break;
            }
        }

        /// <summary>
        /// Deserialises subscription transactions from local storage.
        /// </summary>
        private void Deserialise()
        {
            _serialiser.EnsureFolderExists(LocalStorageFolderPrefix);
            var fileSearch = string.Format("*.{0}", LocalStorageExtension);
            var filenames = _serialiser.FilesInPath(LocalStorageFolderPrefix, fileSearch);
            foreach (var filename in filenames)
            {
                try
                {
                    var subscriptionTransaction = _serialiser.Deserialize<SubscriptionTransaction>(filename);
                    // Contains compares references here, and a freshly deserialised object is
                    // always a new instance.
                    if (subscriptionTransaction != null && !_subscriptionTransactions.Contains(subscriptionTransaction))
                    {
                        _subscriptionTransactions.Add(subscriptionTransaction);
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Delete the local stored file.
        /// </summary>
        /// <param name="subscriptionTransaction">The subscription transaction.</param>
        private void DestroySerialisedFile(SubscriptionTransaction subscriptionTransaction)
        {
            var filename = GenerateTransactionFilename(subscriptionTransaction);
            _serialiser.Destroy(filename);
        }

        /// <summary>
        /// Handles the payment provider status change event.
        /// </summary>
        /// <param name="paymentResponse">The payment response.</param>
        private void PaymentProviderOnStatusChanged(PaymentResponse paymentResponse)
        {
            var subscriptionTransaction = _subscriptionTransactions.GetSubscriptionByPaymentId(_currentUserId, paymentResponse.PaymentProductId);
            // Events for an unknown payment product id, or one belonging to another user, are
            // ignored.
            if (subscriptionTransaction == null)
            {
                return;
            }

            switch (paymentResponse.Status)
            {
                case PaymentStatus.Completed:
                    subscriptionTransaction.Status = TransactionStatus.PaymentComplete;
                    // The transaction is saved at this point, before polling starts, so a restart
                    // during polling can resume from PaymentComplete.
                    Serialise(subscriptionTransaction);
                    StartPolling(subscriptionTransaction);
                    break;

                case PaymentStatus.Cancelled:
                case PaymentStatus.Failed:
                    subscriptionTransaction.Status = TransactionStatus.PaymentFailedOrCancelled;
                    break;
            }

            // Statuses other than Completed, Cancelled and Failed leave Status unchanged but still
            // raise the event.
            RaiseStatusChanged(subscriptionTransaction);
        }

        /// <summary>
        /// Raises the StatusChanged event on this object.
        /// </summary>
        /// <param name="subscriptionTransaction">The subscription transaction.</param>
        private void RaiseStatusChanged(SubscriptionTransaction subscriptionTransaction)
        {
            if (StatusChanged != null)
            {
                StatusChanged(subscriptionTransaction);
            }
        }

        /// <summary>
        /// Serialises the subscription transaction to local storage.
        /// </summary>
        /// <param name="subscriptionTransaction">The subscription transaction.</param>
        private void Serialise(SubscriptionTransaction subscriptionTransaction)
        {
            _serialiser.EnsureFolderExists(LocalStorageFolderPrefix);
            var filename = GenerateTransactionFilename(subscriptionTransaction);
            _serialiser.Serialise(filename, subscriptionTransaction);
        }

        /// <summary>
        /// Starts the polling process of a subscription transaction.
        /// </summary>
        /// <param name="subscriptionTransaction">The subscription transaction.</param>
        private void StartPolling(SubscriptionTransaction subscriptionTransaction)
        {
            // Only the most recent poller is kept in the field, and each call subscribes this
            // handler again on the new instance.
            _subscriptionPolling = _subscriptionPollingProvider.Create(subscriptionTransaction);
            _subscriptionPolling.PollingFinished += SubscriptionPollingOnPollingFinished;
            _subscriptionPolling.StartPolling();
        }

        /// <summary>
        /// Finishes the polling process.
        /// </summary>
        /// <param name="subscriptionTransaction">The subscription transaction.</param>
        private void SubscriptionPollingOnPollingFinished(SubscriptionTransaction subscriptionTransaction)
        {
            switch (subscriptionTransaction.Status)
            {
                case TransactionStatus.Completed:
                    // On success, both the in-memory entry and the saved file are removed, so
                    // Process would start a fresh purchase next time.
                    _subscriptionTransactions.Remove(subscriptionTransaction);
                    DestroySerialisedFile(subscriptionTransaction);
                    break;
                case TransactionStatus.PollingFailed:
                    // On a polling failure, the entry and its file are kept so that Process can
                    // resume polling.
                    break;
                default:
                    Logger.Error(this, "SubscriptionPollingOnPollingFinished|Unexpected response type: {0}", subscriptionTransaction.Status);
                    break;
            }

            RaiseStatusChanged(subscriptionTransaction);
        }
    }
}

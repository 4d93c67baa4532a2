/*
 * Runs one OPE purchase at a time for downloads queued through the ProcessorBase pipeline and
 * turns each asynchronous result into a download state. ProcessNextCore claims the single slot
 * held in _originatingPurchase, builds a ProductInfo and launches the payment provider. The
 * provider's StatusChanged event routes back into NotifyPurchaseComplete, which maps the outcome
 * to PaymentComplete, PaymentFailed or PaymentCancelled, spawns child downloads for album tracks,
 * reports the download processed and frees the slot. TryRemove can free the slot early by
 * cancelling the pending download. Every read and write of the slot happens under _lock, so a
 * completion and a removal for the same download cannot both report it.
 */
namespace Nokia.Media.MusicClient.Models.DownloadWorkflow.OpePaymentProcessing
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Nokia.Media.AudioAgent.Core.Models.Logging;
    using Nokia.Media.MusicClient.Models.DownloadWorkflow.PaymentProcessing;
    using Nokia.Media.MusicClient.Models.Environment;
    using Nokia.OPE.OpeUI.General;
    using Nokia.Payments.Deprecated.Provider;
    using Nokia.Payments.Deprecated.Subscription;
    using Nokia.Utilities.Logging;

    /// <summary>
    /// A mechanism to acquire a product using OPE. This extends <see cref="ProcessorBase"/>;
    /// only one OPE request can be processed at a time.
    /// </summary>
    public sealed class OpePaymentProcessor : ProcessorBase, IOpePaymentProcessor
    {
        private readonly object _lock = new object();

        /// <summary>
        /// The single in-flight OPE purchase, or null when the processor is free; set in
        /// ProcessNextCore and cleared by NotifyPurchaseComplete or TryRemove.
        /// </summary>
        private IChangeDownload _originatingPurchase;

        [Inject]
        public IMusicClientLogger ClientLogger { private get; set; }

        [Inject]
        public IPaymentProvider PaymentProvider { private get; set; }

        [Inject]
        public IStoreSettings StoreSettings { private get; set; }

        /// <summary>
        /// When a purchase completes OnPurchaseCompleted can be called, which will finalise the downloads state.
        /// </summary>
        /// <param name="purchaseProductResponse">
        /// The results of the purchase.
        /// </param>
        public void NotifyPurchaseComplete(Nokia.OPE.OpeUI.Models.PurchaseProductResponse purchaseProductResponse)
        {
            lock (_lock)
            {
                // A result that arrives with no purchase pending, for example after TryRemove has
                // already cancelled it, is dropped so the download is not reported twice.
                if (_originatingPurchase == null)
                {
                    return;
                }

                // The event args turn the raw result into a PurchaseStatus and, on success, parse
                // the purchased items; their constructor throws for a result value it does not
                // know.
                var completeEventArgs = new PurchaseCompleteEventArgs(purchaseProductResponse, this.ClientLogger);

                switch (completeEventArgs.PurchaseStatus)
                {
                    case PurchaseStatus.Success:
                        // Set before the item checks; the failure branches below overwrite it with
                        // PaymentFailed.
                        _originatingPurchase.SetDownloadState(DownloadState.PaymentComplete);
                        if (_originatingPurchase.IsAlbum)
                        {
                            // PurchasedItems is null when the response had no delivery
                            // information, no files and no binary payload, or when the binary
                            // could not be decoded.
                            if (completeEventArgs.PurchasedItems != null)
                            {
                                foreach (var item in completeEventArgs.PurchasedItems)
                                {
                                    // Create a child download to download each sub-item in the album
                                    var child = new DownloadParent { EntityId = item.Id, ParentEntityId = _originatingPurchase.EntityId };
                                    // Each child starts as PaymentComplete with its own URL, so it
                                    // needs no further payment; the album entry itself gets no URL
                                    // here.
                                    child.SetDownloadState(DownloadState.PaymentComplete);
                                    child.SetUrl(item.Url);

                                    // One child per purchased item; an empty list spawns nothing
                                    // but still leaves the album as PaymentComplete.
                                    this.Spawn(child);
                                }
                            }
                            else
                            {
                                // These log values record the transaction id, whether delivery
                                // information existed, and the file count, which is -1 when there
                                // is no delivery information or no file list. They help trace a
                                // successful purchase that produced no items.
                                var transactionIdKeyValue = new KeyValuePair<string, string>("TransactionId", purchaseProductResponse.TransactionId);
                                KeyValuePair<string, string> deliveryInfo = new KeyValuePair<string, string>("HasDeliveryInformation", (purchaseProductResponse.DeliveryInformation != null).ToString());
                                KeyValuePair<string, string> fileInfo = new KeyValuePair<string, string>(
                                    "FileCount",
                                    ((purchaseProductResponse.DeliveryInformation != null) && (purchaseProductResponse.DeliveryInformation.Files != null) ? purchaseProductResponse.DeliveryInformation.Files.Count : -1).ToString(
                                    System.Globalization.CultureInfo.InvariantCulture));

                                ClientLogger.LogInfoAsync("PurchasedItems is null, possible a backend OPE issue", ClientLogCategory.Music, null, transactionIdKeyValue, deliveryInfo, fileInfo);
                                // A success with no items leaves nothing to download, so the album
                                // is failed.
                                _originatingPurchase.SetDownloadState(DownloadState.PaymentFailed);
                            }
                        }
                        else
                        {
                            if (completeEventArgs.PurchasedItems != null)
                            {
                                // A single-track purchase uses only the first item; any extra
                                // items are ignored.
                                var purchasedItem = completeEventArgs.PurchasedItems.FirstOrDefault();

                                if (purchasedItem != null)
                                {
                                    // The state stays PaymentComplete, and the URL is what the
                                    // next stage downloads.
                                    _originatingPurchase.SetUrl(purchasedItem.Url);
                                }
                                else
                                {
                                    _originatingPurchase.SetDownloadState(DownloadState.PaymentFailed);
                                }
                            }
                            else
                            {
                                _originatingPurchase.SetDownloadState(DownloadState.PaymentFailed);
                            }
                        }

                        break;

                    case PurchaseStatus.Error:
                        _originatingPurchase.SetDownloadState(DownloadState.PaymentFailed);
                        break;

                    case PurchaseStatus.Cancelled:
                        _originatingPurchase.SetDownloadState(DownloadState.PaymentCancelled);
                        break;

                    default:
                        // Any other status throws here, before DownloadProcessed runs.
                        throw new InvalidOperationException("OPE return value not processable");
                }

                // Every handled status ends here. The download is reported first, and then the
                // slot is freed so ProcessNextCore accepts the next request.
                this.DownloadProcessed(_originatingPurchase);
                _originatingPurchase = null;
            }
        }

        /// <summary>
        /// Removes a download being processed by OpePaymentProcessor
        /// </summary>
        /// <param name="download">Download to remove</param>
        /// <returns>A boolean indicating whether or not the download was being processed by OpePaymentProcessor</returns>
        /// <remarks>This method can be called regardless of whether the download is processed by this class or not</remarks>
        public override bool TryRemove(IChangeDownload download)
        {
            lock (_lock)
            {
                // Compares references, so only the exact download object in the slot is removed;
                // any other download returns false untouched.
                if (_originatingPurchase != null && _originatingPurchase == download)
                {
                    // Cleared before reporting, so a late StatusChanged result finds no pending
                    // purchase and is ignored.
                    _originatingPurchase = null;
                    download.SetDownloadState(DownloadState.PaymentCancelled);
                    this.DownloadProcessed(download);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Calls into OPE 
        /// </summary>
        /// <param name="download">The item to download</param>
        /// <returns>A boolean indicating whether or not it was possible to download this item with OPE</returns>
        protected override bool ProcessNextCore(IChangeDownload download)
        {
            lock (_lock)
            {
                // Only 1 OPE request can be initiated at once, and none for a failed or cancelled download
                if (_originatingPurchase != null || download.DownloadState.IsFailureOrCancelledState())
                {
                    // False means nothing was started here; the slot and the provider are left as
                    // they were.
                    return false;
                }

                // Claimed before Launch. Because lock is reentrant on the same thread, a
                // StatusChanged raised synchronously during Launch still finds this download in
                // the slot.
                _originatingPurchase = download;

                // PriceIncludesTax is false only for territory "us", compared case-insensitively;
                // for example "US" gives false and "GB" gives true.
                var productInfo = new ProductInfo
                {
                    Id = download.EntityId,
                    PaymentProductId = download.PaymentProductId,
                    Title = download.Name,
                    Subtitle = download.ArtistName,
                    ImageUrl = download.Artwork120x120,
                    CurrencyCode = download.CurrencyCode,
                    CurrencyFormat = this.StoreSettings.Configuration.CurrencyFormat,
                    Price = download.Price,
                    PriceIncludesTax = !String.Equals(this.StoreSettings.Configuration.Territory, "us", StringComparison.InvariantCultureIgnoreCase)
                };

                PaymentProvider.Initialise();
                // Removing before adding keeps exactly one handler attached even though this runs
                // for every purchase; otherwise each result would reach NotifyPurchaseComplete
                // once per earlier subscription.
                PaymentProvider.StatusChanged -= PaymentProviderOnStatusChanged;
                PaymentProvider.StatusChanged += PaymentProviderOnStatusChanged;
                PaymentProvider.Launch(productInfo, null);
            }

            return true;
        }

        /// <summary>
        /// Place a download into the <see cref="DownloadState.PaymentByOpeRequired"/> state.
        /// </summary>
        /// <param name="download">The download to update</param>
        protected override void SetInitialPendingState(IChangeDownload download)
        {
            download.SetDownloadState(DownloadState.PaymentByOpeRequired);
        }

        private void PaymentProviderOnStatusChanged(PaymentResponse paymentResponse)
        {
            // Called when the provider's purchase flow ends; the response is cast with as before
            // it is mapped.
            this.NotifyPurchaseComplete(paymentResponse.Response as OPE.OpeUI.Models.PurchaseProductResponse);
        }
    }
}

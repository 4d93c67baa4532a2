/*
 * Acquires products from the music service with an acquire-product request and turns the HTTP
 * outcome into a download state. ProcessNextCore marks the download PaymentInProgress and starts
 * SendAcquireProductRequestAsync without awaiting it, so it reports every download as taken. When
 * the response arrives, the handler looks the download up again and maps each non-OK status to a
 * state; Accepted hands off to OPE payment as PaymentByOpeRequired. On OK it records the credit
 * balance and sets URLs or spawns album children, then reports the download processed. TryRemove
 * removes nothing itself; it only flags downloads so the response handler or the normal removal
 * path finishes.
 */
namespace Nokia.Media.MusicClient.Models.DownloadWorkflow.PaymentProcessing
{
    using System;
    using System.Linq;
    using System.Net;
    using Nokia.Media.MusicClient.Models.Account;
    using Nokia.Service.Media.Types.Account;
    using Nokia.Utilities.Phone.Device;
    using Nokia.Music;
    using Nokia.Music.Private;

    /// <summary>
    /// A mechanism to acquire a product using the Altus music client service
    /// </summary>
    public sealed class PaymentProcessor : ProcessorBase, IPaymentProcessor
    {
        /// <summary>
        /// Sent as the payment model only when NMU mode is off; with NMU activated null is sent
        /// instead.
        /// </summary>
        private const string PaymentModel = "opeDevice";

        /// <summary>
        /// Serialises TryRemove's state flag with the response handler's check of that flag, so a
        /// cancel and a non-OK response do not interleave.
        /// </summary>
        private readonly object _lockObject = new object();

        [Inject]
        public IDeviceIdentifiers DeviceIdentifiers { private get; set; }

        [Inject]
        public IMusicClientFactory MusicClientFactory { private get; set; }

        /// <summary>
        /// Removes a download being processed by PaymentProcessor
        /// </summary>
        /// <param name="download">Download to remove</param>
        /// <returns>A boolean indicating whether or not the download was being processed by PaymentProcessor</returns>
        /// <remarks>This method can be called regardless of whether the download is processed by this class or not</remarks>
        public override bool TryRemove(IChangeDownload download)
        {
            // Downloads not held by this processor are left alone.
            if (this.IsProcessing(download))
            {
                lock (_lockObject)
                {
                    if (download.DownloadState == DownloadState.PaymentInProgress)
                    {
                        // The request is already in flight, so the download is only flagged. A
                        // non-OK response turns the flag into PaymentToBeRemoved, while an OK
                        // response still completes payment.
                        download.SetDownloadState(DownloadState.PaymentInProgressCancelIfPaymentRequired);
                    }
                    else if (download.DownloadState == DownloadState.PaymentByOpeRequired || download.DownloadState.IsFailureOrCancelledState())
                    {
                        // Downloads waiting for OPE payment, or already failed or cancelled, are
                        // marked for removal straight away.
                        download.SetDownloadState(DownloadState.PaymentToBeRemoved);
                    }
                }
            }

            // normal remove processing will handle the rest
            return false;
        }

        protected override bool ProcessNextCore(IChangeDownload download)
        {
            // The state must be PaymentInProgress before sending, because TryRemove uses it to
            // choose flagging over direct removal.
            download.SetDownloadState(DownloadState.PaymentInProgress);

            // This is async void and is not awaited. ProcessNextCore returns true at once, and
            // every outcome, including exceptions thrown in the handler, appears later on the
            // response path.
            this.SendAcquireProductRequestAsync(download);

            return true;
        }

        /// <summary>
        /// Place a download into the <see cref="DownloadState.PaymentInProgress"/> state.
        /// </summary>
        /// <param name="download">The download to update</param>
        protected override void SetInitialPendingState(IChangeDownload download)
        {
            download.SetDownloadState(DownloadState.PaymentInProgress);
        }

        private async void SendAcquireProductRequestAsync(IChangeDownload download)
        {
            // download request in flight (i.e. waiting for OPE or status details etc)

            var client = this.MusicClientFactory.Create();
            // In NMU mode the request sends no payment model, the NMU usage type and the device
            // IMEI; otherwise it sends the opeDevice model, the Stream usage type and no IMEI.
            var response = await client.AcquireProductAsync(download.EntityId, this.SignInManager.NmuSettings.Activated ? null : PaymentModel,
                this.SignInManager.NmuSettings.Activated ? DownloadUsageType.NMU.ToDownloadUsageString() : DownloadUsageType.Stream.ToDownloadUsageString(),
                this.SignInManager.NmuSettings.Activated ? this.DeviceIdentifiers.Imei : null,
                download.AffiliateId, null);

            var result = response.Result;
            // !tricky use the real ID because this is the ID that Cloud uses - in an album scenario this is not necessarily the ID we've asked for
            var updatedDownload = result != null && result.Id != null ? this.FindDownload(result.Id) : this.FindDownload(download.EntityId);
            // Throws if neither the returned id nor the requested id matches a known download;
            // nothing is reported processed in that case.
            if (updatedDownload == null)
            {
                throw new InvalidOperationException("This should not be possible");
            }

            // Any status other than OK goes to the error mapping and returns early.
            if(response.StatusCode != HttpStatusCode.OK || response.StatusCode == null)
            {
                lock (_lockObject)
                {
                    // user has requested early exit of the OPE workflow
                    if (updatedDownload.DownloadState == DownloadState.PaymentInProgressCancelIfPaymentRequired)
                    {
                        updatedDownload.SetDownloadState(DownloadState.PaymentToBeRemoved);
                    }
                    else
                    {
                        switch (response.StatusCode)
                        {
                            // Accepted means the service wants payment through OPE. The returned
                            // product id is stored, and OpePaymentProcessor later sends it as
                            // PaymentProductId.
                            case HttpStatusCode.Accepted:
                                if (result != null)
                                {
                                    updatedDownload.PaymentProductId = result.PaymentProductId;
                                }

                                updatedDownload.SetDownloadState(DownloadState.PaymentByOpeRequired);
                                break;

                            case HttpStatusCode.PreconditionFailed:
                                updatedDownload.SetDownloadState(DownloadState.PaymentNotAuthorised);
                                break;

                            case HttpStatusCode.Unauthorized:
                                updatedDownload.SetDownloadState(DownloadState.PaymentNotAuthorised);
                                break;

                            // Timeout and server-side statuses map to DownloadHttpError rather
                            // than to a payment failure.
                            case HttpStatusCode.RequestTimeout:
                            case HttpStatusCode.InternalServerError:
                            case HttpStatusCode.ServiceUnavailable:
                                updatedDownload.SetDownloadState(DownloadState.DownloadHttpError);
                                break;

                            // Every other non-OK status, for example 404, is a plain payment
                            // failure.
                            default:
                                updatedDownload.SetDownloadState(DownloadState.PaymentFailed);
                                break;
                        }
                    }
                }

                // Reported outside the lock, once per response, whatever state was chosen.
                this.DownloadProcessed(updatedDownload);
                return;
            }

            if (result == null)
            {
                throw new InvalidOperationException("This should not happen");
            }

            // Set before the content links are checked; the branches below downgrade to
            // PaymentFailed when no link is usable.
            updatedDownload.SetDownloadState(DownloadState.PaymentComplete);

            if (result.CreditBalance.HasValue)
            {
                // Keeps the local credit estimate in step with the service;
                // ConfirmPurchaseMessageBox shows this estimate as the credit balance.
                this.SignInManager.CreditEstimate = result.CreditBalance.Value;
            }

            var contentDetails = result.ContentLinks;
            if (contentDetails != null && contentDetails.Count > 0)
            {
                if (updatedDownload.IsAlbum)
                {
                    foreach (var item in contentDetails)
                    {
                        // Each album track becomes a child already in PaymentComplete with its own
                        // URI, linked to the album through ParentEntityId.
                        var child = new DownloadParent
                            {
                                EntityId = item.Id,
                                DownloadState = DownloadState.PaymentComplete,
                                ParentEntityId = updatedDownload.EntityId
                            };
                        child.SetUrl(item.Uri);

                        this.Spawn(child);
                    }
                }
                else
                {
                    // single item downloads only have 1 contentDetails item
                    var singleDetail = contentDetails.FirstOrDefault();

                    if (singleDetail != null)
                    {
                        updatedDownload.SetUrl(singleDetail.Uri);
                    }
                    else
                    {
                        updatedDownload.SetDownloadState(DownloadState.PaymentFailed);
                    }
                }
            }
            else
            {
                // A successful response with null or empty content links leaves nothing to
                // download.
                updatedDownload.SetDownloadState(DownloadState.PaymentFailed);
            }

            this.DownloadProcessed(updatedDownload);
        }
    }
}

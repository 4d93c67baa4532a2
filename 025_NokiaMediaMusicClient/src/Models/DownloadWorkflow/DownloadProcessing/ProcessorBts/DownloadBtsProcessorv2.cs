using System;
using System.Linq;
using Microsoft.Phone.BackgroundTransfer;
using Nokia.Utilities.Phone.BackgroundTransfer;
using Nokia.Utilities.Serialisation;

namespace Nokia.Media.MusicClient.Models.DownloadWorkflow.DownloadProcessing.ProcessorBts
{
    /// <summary>
    ///     BTS guarantees download order, so following a download serially rather than in
    ///     parallel will not give a performance increase
    ///     so the technologies can be merged, and therefore a trivial implementation will do.
    /// </summary>
    public sealed class DownloadBtsProcessorv2 : ProcessorBase , IDownloadBtsProcessor
    {
        /// <summary>
        ///     the limit that the BTS service is set to.
        /// </summary>
        public const int RequestLimit = 25;

        /// <summary>
        ///     Gets or sets the factory.
        /// </summary>
        /// <value>
        ///     The factory.
        /// </value>
        [Inject]
        public IBackgroundTransferFactory BackgroundTransferFactory
        {
            private get;
            set;
        }

        /// <summary>
        ///     Gets or sets the ser.
        /// </summary>
        /// <value>
        ///     The ser.
        /// </value>
        [Inject]
        public ISerialiser Serialiser
        {
            private get;
            set;
        }

        /// <summary>
        ///     Gets a value indicating whether more tasks can be processed.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance can process more; otherwise, <c>false</c>.
        /// </value>
        public override bool CanProcessMore
        {
            // Count is the number of downloads being processed. It is capped at the service limit
            // so queueing never goes past it.
            get
            {
                return Count < RequestLimit;
            }
        }

        /// <summary>
        ///     Puts remaining download objects into a correct state, after the application was stopped or tombstoned.
        /// </summary>
        /// <param name="knownTransfers">IDs of known pending transfers.</param>
        /// <returns>
        ///     List of remaining known pending transfers.
        /// </returns>
        public System.Collections.Generic.IList<string> PurgeOrphans(
            System.Collections.Generic.IList<string> knownTransfers)
        {
            return this.BackgroundTransferFactory.PurgeTransferIdListToIncludeOnlyValid(knownTransfers);
        }

        /// <summary>
        ///     Removes the specified download from the download processor.
        /// </summary>
        /// <param name="download">Download to remove from the active list.</param>
        /// <returns>
        ///     Value indicating the download was in progress.
        /// </returns>
        public override bool TryRemove(IChangeDownload download)
        {
            // The state is set to cancelled before each element is removed. RemoveAndEmitProcessed
            // then deletes the partial files, because a cancelled state counts as failed or
            // cancelled.
            if (this.IsProcessing(download))
            {
                download.SetDownloadState(DownloadState.DownloadCanceled, null);
                System.Collections.Generic.IEnumerable<IDownloadElement> elements =
                    download.DownloadElements.Where(x => !string.IsNullOrEmpty(x.BackgroundTransferServiceId));
                foreach (IDownloadElement element in elements)
                {
                    RemoveAndEmitProcessed(download, element);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        ///     Idempotent Request to Processes the next.
        /// </summary>
        /// <param name="download">The download.</param>
        /// <returns>
        ///     Value indicating that the next item was accepted for processing by this processor
        ///     (<b>false</b> indicates that another processor must be used).
        /// </returns>
        protected override bool ProcessNextCore(IChangeDownload download)
        {
            // The handler is attached before requests are created so that completions raised
            // straight away are not lost.
            download.TransferDownloadElementCompleted += this.OnTransferDownloadElementCompleted;

            System.Collections.Generic.IList<IBackgroundTransferRequest> newRequests =
                this.BackgroundTransferFactory.CreateOrAttachMultiple(download);

            // Nothing was queued or attached, for example when the queue is full. The download
            // goes back to pending, is detached and released, and false tells the caller to try
            // elsewhere.
            if (!newRequests.Any())
            {
                download.SetDownloadState(DownloadState.DownloadPending, null);
                download.TransferDownloadElementCompleted -= this.OnTransferDownloadElementCompleted;

                this.DownloadProcessed(download);

                return false;
            }

            return true; // We're on it....
        }

        /// <summary>
        ///     Called when transfer is completed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The download element.</param>
        /// <exception cref="System.InvalidOperationException">
        ///     Download type not supported
        ///     or
        ///     - Download should not be resumable when complete is fired??
        /// </exception>
        private void OnTransferDownloadElementCompleted(object sender, IDownloadElement e)
        {
            var download = sender as IChangeDownload;
            if (download == null)
            {
                throw new InvalidOperationException("Download type not supported");
            }

            // A single-part download may only complete in a state that won't resume or a waiting
            // state. Any other state means the state and the transfer have drifted apart.
            // Multi-part downloads are exempt.
            if (!download.IsMultiPartDownload && !download.DownloadState.IsDownloadStateWhichWontResume() &&
                !download.DownloadState.IsADownloadWaitingState())
            {
                throw new InvalidOperationException("Download should not be resumable when complete is fired??");
            }

            RemoveAndEmitProcessed(download, e);
        }

        /// <summary>
        ///     Sets the initial pending state.
        /// </summary>
        /// <param name="download">The download.</param>
        protected override void SetInitialPendingState(IChangeDownload download)
        {
            // Waiting states for WiFi or external power are kept, so that the reason the download
            // is held up is not replaced by a generic pending state.
            if (!download.DownloadState.IsADownloadWaitingState())
            {
                download.SetDownloadState(DownloadState.DownloadPending, null);
            }
        }

        /// <summary>
        ///     Implements the core shutdown logic.
        /// </summary>
        /// <param name="download">The download.</param>
        protected override void ShutdownCore(IChangeDownload download)
        {
            // Handlers are detached but transfers stay queued, so they survive shutdown and can be
            // reattached.
            this.BackgroundTransferFactory.Unsubscribe(download);
            download.TransferDownloadElementCompleted -= this.OnTransferDownloadElementCompleted;
        }

        /// <summary>
        ///     Removes the and emit processed.
        /// </summary>
        /// <param name="download">The download.</param>
        /// <param name="downloadElement">The download element.</param>
        private void RemoveAndEmitProcessed(IChangeDownload download, IDownloadElement downloadElement)
        {
            // Removing the request first also clears the element's id, which keeps
            // RequestsStillInQueue below from counting this element.
            this.BackgroundTransferFactory.Remove(download, downloadElement);

            // Partial files are deleted only for failed or cancelled downloads. A completed file
            // is kept.
            if (download.DownloadState.IsFailureOrCancelledState())
            {
                string tempFilenameDownload = downloadElement.FilenameDownload(
                    download.FilenameStem, download.FileType);
                this.Serialiser.TryDestroy(tempFilenameDownload);
            }

            // A cancelled download that is no longer tracked has already been released, so it is
            // not reported a second time.
            if (download.DownloadState == DownloadState.DownloadCanceled && !this.IsProcessing((download)))
            {
                return;
            }

            // Download-level processing is reported only once the last request has left the queue.
            // Until then only the element is reported.
            if (!this.BackgroundTransferFactory.RequestsStillInQueue(download))
            {
                download.TransferDownloadElementCompleted -= this.OnTransferDownloadElementCompleted;
                this.DownloadElementProcessed(download.ToChangeableDownload(), downloadElement);
                this.DownloadProcessed(download.ToChangeableDownload());
            }
            else
            {
                this.DownloadElementProcessed(download.ToChangeableDownload(), downloadElement);
            }
        }
    }
}

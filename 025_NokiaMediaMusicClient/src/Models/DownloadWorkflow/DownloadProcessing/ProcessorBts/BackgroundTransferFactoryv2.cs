using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Phone.BackgroundTransfer;
using Nokia.Utilities.Phone.BackgroundTransfer;
using Nokia.Utilities.Serialisation;

namespace Nokia.Media.MusicClient.Models.DownloadWorkflow.DownloadProcessing.ProcessorBts
{
    /// <summary>
    /// Queues background transfer requests for the elements of a download, reattaches to requests
    /// already queued, and removes them again. Every request it hands out is subscribed to its
    /// download, so the download sees its progress and completion events.
    /// </summary>
    public sealed class BackgroundTransferFactoryv2 : IBackgroundTransferFactory
    {
        /// <summary>
        ///     Gets or sets the background transfer service.
        /// </summary>
        /// <value>
        ///     The background transfer service.
        /// </value>
        [Inject]
        public IBackgroundTransferService BackgroundTransferService
        {
            private get;
            set;
        }

        /// <summary>
        ///     Gets or sets the serialiser.
        /// </summary>
        /// <value>
        ///     The serialiser.
        /// </value>
        [Inject]
        public ISerialiser Serialiser
        {
            private get;
            set;
        }

        /// <summary>
        ///     Creates the specified download.
        /// </summary>
        /// <param name="download">The download.</param>
        /// <param name="downloadElement">The download element.</param>
        /// <returns>
        ///     BTS Request for further details.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">download</exception>
        /// <exception cref="System.InvalidOperationException">
        ///     BackgroundTransferFactory::Create cannot be called if an BTS request has already been initiated for this download
        /// </exception>
        public IBackgroundTransferRequest Create(IDownload download, IDownloadElement downloadElement)
        {
            // Both arguments are required, but the exception always names "download", even when
            // only the element is null.
            if (downloadElement == null || download == null)
            {
                throw new ArgumentNullException("download");
            }

            // A non-empty id means the element already has a request, so creating a second one
            // would duplicate the transfer. Callers clear the id (see Remove) before recreating.
            if (!string.IsNullOrEmpty(downloadElement.BackgroundTransferServiceId))
            {
                throw new InvalidOperationException(
                    "BackgroundTransferFactory::Create cannot be called if an BTS request has already been initiated for this download");
            }

            // The destination path is built from the download's filename stem and file type.
            // Create and the cleanup code both build it the same way, so they always refer to the
            // same file.
            string destinationFilename = downloadElement.FilenameDownload(download.FilenameStem, download.FileType);

            // The element's EntityId is passed as the request's tag. The WiFi and external power
            // requirements come from the download as a whole, so every element of one download
            // shares the same transfer conditions.
            IBackgroundTransferRequest createdRequest = this.BackgroundTransferService.Create(
                                                                                              new Uri(downloadElement.Url, UriKind.RelativeOrAbsolute),
                                                                                              new Uri(destinationFilename, UriKind.RelativeOrAbsolute),
                                                                                              downloadElement
                                                                                              .EntityId,
                                                                                              download
                                                                                              .WillRequireWiFi,
                                                                                              download
                                                                                              .WillRequireExternalPower);

            // The folder must exist before the service starts writing the transfer result into it.
            this.Serialiser.EnsureFolderExistsForFilePath(destinationFilename);

            // Subscribing happens before Add so that no status event raised while the request is
            // queued can be missed.
            download.ToChangeableDownload().Subscribe(createdRequest, downloadElement);
            BackgroundTransferRequestAddOutcome addOutcome =
                this.BackgroundTransferService.Add(createdRequest);

            // cleanup and find the existing request (if match found).
            if (!addOutcome.InQueue)
            {
                // The request was not queued, so the subscription and the request are released
                // here. Otherwise events from a discarded request could still reach the download.
                download.ToChangeableDownload().UnSubscribe(createdRequest);
                createdRequest.Dispose();
                createdRequest = null;

                // Only a duplicate of an already queued transfer is recovered, by looking up its
                // source and destination. Any other failed outcome, such as the queue being full,
                // returns null.
                if (addOutcome.Outcome == RequestAddOutcomeEnum.MatchFoundInQueue)
                {
                    createdRequest =
                        this.BackgroundTransferService.FindMatch(
                                                                 new Uri(downloadElement.Url, UriKind.RelativeOrAbsolute), new Uri(
                                                                                                       destinationFilename, UriKind.RelativeOrAbsolute));
                    if (createdRequest != null)
                    {
                        download.ToChangeableDownload().Subscribe(createdRequest, downloadElement);
                    }
                }
            }

            return createdRequest;
        }

        /// <summary>
        ///     Creates the request of the download's next element that has none yet.
        /// </summary>
        /// <param name="download">The download.</param>
        /// <returns>The request, or null when every element has one or the request was not queued.</returns>
        public IBackgroundTransferRequest Create(IDownload download)
        {
            if (download == null)
            {
                throw new ArgumentNullException("download");
            }

            IDownloadElement element = download.ToChangeableDownload().DownloadElements.FirstOrDefault(
                x => string.IsNullOrEmpty(x.BackgroundTransferServiceId) && x.TransferStatus != TransferStatus.Completed);
            return element == null ? null : this.Create(download, element);
        }

        /// <summary>
        ///     Attaches to the download's queued request, or creates the next one.
        /// </summary>
        /// <param name="download">The download.</param>
        /// <returns>The first request of the download, or null.</returns>
        public IBackgroundTransferRequest CreateOrAttach(IChangeDownload download)
        {
            return this.CreateOrAttachMultiple(download).FirstOrDefault();
        }

        /// <summary>
        ///     Removes the requests of every element of the download.
        /// </summary>
        /// <param name="download">The download.</param>
        public void Remove(IChangeDownload download)
        {
            if (download == null)
            {
                throw new ArgumentNullException("download");
            }

            foreach (IDownloadElement element in download.DownloadElements.ToList())
            {
                this.Remove(download, element);
            }
        }

        /// <summary>
        ///     Creates or attaches to multiple.
        /// </summary>
        /// <param name="download">The download.</param>
        /// <returns>List of requests (new or retrieved) for the associated media objects.</returns>
        public IList<IBackgroundTransferRequest> CreateOrAttachMultiple(IChangeDownload download)
        {
            // Requests that were attached come first in the list, followed by any new ones in
            // element order.
            var result = new List<IBackgroundTransferRequest>();

            // First go get any existing requests and subscribe to them.
            IEnumerable<IDownloadElement> elementsWithRequestIds =
                download.DownloadElements
                        .Where(x =>
                               !string.IsNullOrEmpty(x.BackgroundTransferServiceId) &&
                               x.TransferStatus != TransferStatus.Completed);
            // Reattaches to transfers queued in an earlier session. An id the service no longer
            // knows is skipped silently and is not cleared here.
            foreach (IDownloadElement element in elementsWithRequestIds)
            {
                IBackgroundTransferRequest attached =
                    this.BackgroundTransferService.FindByRequestId(element.BackgroundTransferServiceId);
                if (attached != null)
                {
                    download.Subscribe(attached, element);
                    result.Add(attached);
                }
            }

            // Add the next song (in order) to the end of the queue, if there is one.
            IEnumerable<IDownloadElement> elementsWithNoRequestId =
                download.DownloadElements.Where(
                                                x =>
                                                string.IsNullOrEmpty(x.BackgroundTransferServiceId) &&
                                                x.TransferStatus != TransferStatus.Completed);
            // Elements are queued in their listed order. The first null result stops the loop, so
            // later elements wait for another pass and are never queued out of order.
            foreach (IDownloadElement element in elementsWithNoRequestId)
            {
                IBackgroundTransferRequest request = this.Create(download, element);
                if (request == null)
                {
                    break;
                }

                result.Add(request);
            }

            return result;
        }

        /// <summary>
        ///     Purges the list of known background transfer service (BTS) request ids to contain only ids that are still valid
        ///     according to the BTS service.
        /// </summary>
        /// <param name="knownTransfers">The known transfers.</param>
        /// <returns>
        ///     A list of Bts ids that are known purged from the list of known transfers provided.
        /// </returns>
        public IList<string> PurgeTransferIdListToIncludeOnlyValid(IList<string> knownTransfers)
        {
            return this.BackgroundTransferService.PurgeTransferIdListToIncludeOnlyValid(knownTransfers);
        }

        /// <summary>
        ///     Removes the specified download.
        /// </summary>
        /// <param name="download">The download.</param>
        /// <param name="element">The element.</param>
        /// <exception cref="System.ArgumentNullException">download</exception>
        public void Remove(IChangeDownload download, IDownloadElement element)
        {
            // Only download is checked. A null element throws NullReferenceException at the next
            // line.
            if (download == null)
            {
                throw new ArgumentNullException("download");
            }

            // An empty id means the element has nothing queued, so there is nothing to remove.
            if (string.IsNullOrEmpty(element.BackgroundTransferServiceId))
            {
                return;
            }

            IBackgroundTransferRequest request =
                this.BackgroundTransferService.FindByRequestId(element.BackgroundTransferServiceId);
            if (request != null)
            {
                // Unsubscribing before removal keeps the events raised by the removal from
                // reaching the download.
                download.UnSubscribe(request);
                this.BackgroundTransferService.Remove(request);
            }

            // The id is cleared even when the service no longer knows it, so a later Create for
            // this element is allowed.
            element.SetBackgroundTransferServiceId(string.Empty);
        }

        /// <summary>
        ///     Unsubscribes the specified download.
        /// </summary>
        /// <param name="download">The download.</param>
        public void Unsubscribe(IChangeDownload download)
        {
            // Only detaches the event handlers. Queued transfers stay in the service, so they can
            // be reattached later through CreateOrAttachMultiple.
            foreach (IDownloadElement element in download.DownloadElements)
            {
                if (string.IsNullOrEmpty(element.BackgroundTransferServiceId))
                {
                    continue;
                }

                IBackgroundTransferRequest request =
                    this.BackgroundTransferService.FindByRequestId(element.BackgroundTransferServiceId);

                if (request != null)
                {
                    download.UnSubscribe(request);
                }
            }
        }

        /// <summary>
        ///     Determines whether the specified download is represented by an active BTS request.
        /// </summary>
        /// <param name="download">The download.</param>
        /// <returns>
        ///     <c>true</c> if the specified download is represented by an active BTS request; otherwise, <c>false</c>.
        /// </returns>
        public bool RequestsStillInQueue(IChangeDownload download)
        {
            IEnumerable<IDownloadElement> elements = download.DownloadElements.Where(
                x => !string.IsNullOrEmpty(x.BackgroundTransferServiceId));

            // Materialises the filter once so that the Any check and the loop do not evaluate it
            // twice.
            IDownloadElement[] elementsAsArray = (elements as DownloadElement[]) ?? elements.ToArray();
            // A download with no stored ids has nothing queued.
            if (!elementsAsArray.Any())
            {
                return false;
            }

            foreach (IDownloadElement element in elementsAsArray)
            {
                // Returns true as soon as any element's id is still known to the service.
                var request = this.BackgroundTransferService.FindByRequestId(
                    element.BackgroundTransferServiceId);
                if (request != null)
                {
                    return true;
                }
            }

            return false;
        }
    }
}

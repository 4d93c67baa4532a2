using System.Collections.Generic;
using Nokia.Utilities.Phone.BackgroundTransfer;

namespace Nokia.Media.MusicClient.Models.DownloadWorkflow.DownloadProcessing.ProcessorBts
{
    /// <summary>
    /// Creates transfers for a download or attaches to ones already queued. CreateOrAttach lets a
    /// relaunched app pick up its existing transfers.
    /// </summary>
    public interface IBackgroundTransferFactory
    {
        IBackgroundTransferRequest Create(IDownload download);

        IBackgroundTransferRequest Create(IDownload download, IDownloadElement downloadElement);

        IBackgroundTransferRequest CreateOrAttach(IChangeDownload download);

        IList<IBackgroundTransferRequest> CreateOrAttachMultiple(IChangeDownload download);

        IList<string> PurgeTransferIdListToIncludeOnlyValid(IList<string> knownTransfers);

        void Remove(IChangeDownload download);

        void Remove(IChangeDownload download, IDownloadElement element);
        
        /// <summary>
        /// This merely removes the download association, the transfer request object itself may still exist in the BTS queue and may have
        /// yet to complete
        /// </summary>
        /// <param name="download">The Download instance to remove</param>
        void Unsubscribe(IChangeDownload download);

        /// <summary>
        /// True while any transfer for the download is still in the queue.
        /// </summary>
        bool RequestsStillInQueue(IChangeDownload download);
    }
}

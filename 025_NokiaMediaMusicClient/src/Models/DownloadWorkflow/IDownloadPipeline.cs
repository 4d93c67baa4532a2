/*
 * Contract for the queue that turns store purchases into downloads. It must be initialised, and it
 * accepts a download list, a song, or an album with songs through the BeginProcessing overloads.
 * It answers status queries by entity or album id, supports retry, removal, payment cancellation
 * and shutdown, and raises events for added and finished downloads and for completed
 * initialisation.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Nokia.Service.Media.Types.Store;

namespace Nokia.Media.MusicClient.Models.DownloadWorkflow
{
    public interface IDownloadPipeline
    {
        event DownloadDelegate DownloadAdded;
        event DownloadDelegate DownloadFinished;
        event EventHandler<EventArgs> Initialised;

        int ActiveDownloads { get; }

        IEnumerable<IDownload> Downloads { get; }

        bool IsInitialised { get; }

        int TotalDownloads { get; }

        bool AlbumHasFailedDownloads(string entityId);

        bool AlbumHasPaymentInProgress(string entityId);

        bool AlbumIsComplete(string entityId);

        bool AlbumIsInProgress(string entityId);

        /// <summary>
        /// Only this list overload is asynchronous; the song and album overloads return their bool
        /// directly.
        /// </summary>
        Task<bool> BeginProcessing(SimpleDownloadList simpleDownloadList);

        bool BeginProcessing(IStoreSong storeItem, IStoreAlbum containingAlbum, string referralId = null);

        bool BeginProcessing(IStoreAlbum albumToPurchase, IEnumerable<IStoreSong> songList, string referralId = null);

        bool Contains(string entityId);

        IDownload GetDownloadForId(string entityId);

        void Initialise();

        void NotifyPaymentCancelled(IStoreDownloadableItem item);

        bool PaymentCancelled(string entityId);

        bool PaymentFailed(string entityId);

        void Remove(IDownload downloadItem);

        bool Retry(IDownload downloadItem);

        void Shutdown();
    }
}

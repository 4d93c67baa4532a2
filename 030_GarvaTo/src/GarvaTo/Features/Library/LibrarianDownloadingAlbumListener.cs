/*
 * Keeps a list of albums with library downloads in progress and turns each batch of downloads into
 * a progress event and a status event for the matching album. AddDownloadingAlbum registers an
 * album. UpdateProgressAndStatus then finds it through the batch's group tag, and unregistered
 * albums produce no events. When the combined status is complete or failed, the album is dropped,
 * so later batches for it are ignored. One lock object guards adding, looking up and replacing the
 * list.
 */
namespace GarvaTo.Features.Library
{
    using System;
    using GarvaTo.Features.Download;
    using GarvaTo.Features.Extensions;
    using GarvaTo.Features.Library.Types;
    using GarvaTo.Features.Offline;
    using System.Collections.Generic;
    using System.Linq;

    public class LibrarianDownloadingAlbumListener : DownloadListener, ILibrarianDownloadingAlbumListener
    {
        /// <summary>
        /// Guards every add, lookup and swap of DownloadingAlbums, so a filtered copy and an add
        /// cannot interleave.
        /// </summary>
        private readonly object _downloadingLock = new object();

        /// <summary>
        /// Removals assign a new list rather than editing this one, so a caller holding the old
        /// reference keeps the old contents.
        /// </summary>
        public List<IAlbum> DownloadingAlbums { get; private set; } = new List<IAlbum>();

        public void AddDownloadingAlbum(IAlbum album)
        {
            lock (this._downloadingLock)
            {
                // A null album is ignored, and so is any album whose Id is already registered, so
                // each Id appears at most once.
                if (album != null && !this.DownloadingAlbums.Exists(x => x.Id == album.Id))
                {
                    this.DownloadingAlbums.Add(album);
                }
            }
        }

        public void RemoveDownloadingAlbum(IAlbum album)
        {
            lock (this._downloadingLock)
            {
                lock (this._downloadingLock)
                {
                    // Builds a filtered copy and swaps it in, dropping every entry with that Id;
                    // removing an unregistered album leaves the contents unchanged.
                    this.DownloadingAlbums = this.DownloadingAlbums.Where(x => x.Id != album.Id).ToList();
                }
            }
        }

        public override Func<IDownload, bool> GetDownloadsPredicate(IDownload download)
        {
            // Selects library-target downloads in the same group as the given download;
            // UpdateProgressAndStatus treats that group tag as the album Id.
            return (item) => item.Target == OfflineDownloadTarget.Library && item.GroupTag == download.GroupTag;
        }

        /// <summary>
        /// Nothing is done per finished download; an album leaves the list only through the overall
        /// status computed in UpdateStatus.
        /// </summary>
        public override void OnDownloadFinished(IDownload download)
        {
        }

        public override void UpdateProgressAndStatus(IList<IDownload> downloads, bool updateProgress = true, bool updateStatus = true)
        {
            IAlbum album = null;
            if (downloads != null && downloads.Count > 0)
            {
                // The whole batch is attributed to the album named by the first download's
                // GroupTag; a null or empty batch, or an unregistered tag, yields no events.
                string albumId = downloads[0].GroupTag;
                if (albumId != null)
                {
                    lock (this._downloadingLock)
                    {
                        album = this.DownloadingAlbums.FirstOrDefault(x => x.Id == albumId);
                    }
                }
            }

            if (album != null)
            {
                if (updateProgress)
                {
                    this.UpdateProgress(downloads, album);
                }

                if (updateStatus)
                {
                    this.UpdateStatus(downloads, album);
                }
            }
        }

        private void UpdateProgress(IList<IDownload> downloads, IAlbum album)
        {
            if (downloads.Count > 0)
            {
                double progress = this.CalculateDownloadProgress(downloads);

                // Skips the event if the album has left the list since the lookup, for example
                // after an earlier batch reached a final status.
                if (!this.DownloadingAlbums.Any(x => x.Id == album.Id))
                {
                    return;
                }

                this.RaiseProgressCalculated(new LibrarianProgressEventArgs<IAlbum>(album, progress));
            }
        }

        private void UpdateStatus(IList<IDownload> downloads, IAlbum album)
        {
            if (downloads.Count > 0)
            {
                DownloadStatus overallStatus = this.CalculateOverallStatus(downloads);

                if (!this.DownloadingAlbums.Any(x => x.Id == album.Id))
                {
                    return;
                }

                // A complete or failed status removes the album first, and the event below still
                // reports that final status once.
                if (overallStatus == DownloadStatus.Complete || overallStatus.IsFailed())
                {
                    lock (this._downloadingLock)
                    {
                        this.DownloadingAlbums = this.DownloadingAlbums.Where(x => x.Id != album.Id).ToList();
                    }
                }

                this.RaiseStatusCalculated(new LibrarianStatusEventArgs<IAlbum>(album, overallStatus));
            }
        }
    }
}

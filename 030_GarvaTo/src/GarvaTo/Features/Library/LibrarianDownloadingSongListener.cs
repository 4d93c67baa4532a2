/*
 * Keeps a list of songs being downloaded into the library and raises per-song progress and status
 * events from batches of library downloads. Each download in a batch is matched to a registered
 * song by its GroupElementId. If that song's Id equals the download's GroupTag, the whole batch
 * counts toward the song; otherwise only that single download does. An event is skipped when the
 * new value matches what the song already holds, and a song leaves the list once its status is
 * complete or failed.
 */
namespace GarvaTo.Features.Library
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using GarvaTo.Features.Download;
    using GarvaTo.Features.Extensions;
    using GarvaTo.Features.Library.Types;
    using GarvaTo.Features.Offline;

    public class LibrarianDownloadingSongListener : DownloadListener, ILibrarianDownloadingSongListener
    {
        private readonly object _downloadingLock = new object();

        public List<ISong> DownloadingSongs { get; private set; } = new List<ISong>();

        public void AddDownloadingSong(ISong song)
        {
            lock (this._downloadingLock)
            {
                // Has no null or duplicate check; removal filters by Id, so it drops all copies of
                // a song at once.
                this.DownloadingSongs.Add(song);
            }
        }

        public void RemoveDownloadingSong(ISong song)
        {
            lock (this._downloadingLock)
            {
                // Swaps in a filtered copy under the lock instead of removing in place.
                this.DownloadingSongs = this.DownloadingSongs.Where(x => x.Id != song.Id).ToList();
            }
        }

        public override Func<IDownload, bool> GetDownloadsPredicate(IDownload download)
        {
            return (item) => item.Target == OfflineDownloadTarget.Library && item.GroupTag == download.GroupTag;
        }

        public override void OnDownloadFinished(IDownload download)
        {
        }

        public override void UpdateProgressAndStatus(IList<IDownload> downloads, bool updateProgress = true, bool updateStatus = true)
        {
            ISong song = null;
            if (downloads != null && downloads.Count > 0)
            {
                foreach (var download in downloads)
                {
                    string songId = download.GroupElementId;
                    if (songId != null)
                    {
                        lock (this._downloadingLock)
                        {
                            song = this.DownloadingSongs.FirstOrDefault(x => x.Id == songId);
                        }
                    }

                    if (song != null)
                    {
                        IList<IDownload> songDownloads = null;
                        // For example, for song "s1" a download tagged "s1" makes the whole batch
                        // count toward the song, while a download with any other tag counts alone.
                        if (song.Id != download.GroupTag)
                        {
                            songDownloads = new List<IDownload> { download };
                        }
                        else
                        {
                            songDownloads = downloads;
                        }

                        if (updateProgress)
                        {
                            this.UpdateProgress(songDownloads, song);
                        }

                        if (updateStatus)
                        {
                            this.UpdateStatus(songDownloads, song);
                        }
                    }
                }
            }
        }

        private void UpdateProgress(IList<IDownload> downloads, ISong song)
        {
            if (downloads.Count > 0)
            {
                double progress = this.CalculateDownloadProgress(downloads);

                // Progress within 0.01 of the song's stored value raises nothing: from 0.5, a new
                // value of 0.505 is skipped and 0.52 is raised. An unregistered song is also
                // skipped.
                if (Math.Abs(progress - song.DownloadProgress) < 0.01 || !this.DownloadingSongs.Any(x => x.Id == song.Id))
                {
                    return;
                }

                this.RaiseProgressCalculated(new LibrarianProgressEventArgs<ISong>(song, progress));
            }
        }

        private void UpdateStatus(IList<IDownload> downloads, ISong song)
        {
            if (downloads.Count > 0)
            {
                DownloadStatus overallStatus = this.CalculateOverallStatus(downloads);
                // When the song already holds this status, or is no longer registered, there is
                // neither an event nor a removal.
                if (song.DownloadStatus == overallStatus || !this.DownloadingSongs.Any(x => x.Id == song.Id))
                {
                    return;
                }

                // A final status, either complete or failed according to IsFailed, unregisters the
                // song before the closing event is raised.
                if (overallStatus == DownloadStatus.Complete || overallStatus.IsFailed())
                {
                    lock (this._downloadingLock)
                    {
                        this.DownloadingSongs = this.DownloadingSongs.Where(x => x.Id != song.Id).ToList();
                    }
                }

                this.RaiseStatusCalculated(new LibrarianStatusEventArgs<ISong>(song, overallStatus));
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Database;
using Android.OS;
using GarvaTo.Droid.Extensions;
using GarvaTo.Features.Download;
using GarvaTo.Features.Utilities.Logging;
using Java.IO;
using DownloadStatus = GarvaTo.Features.Download.DownloadStatus;

namespace GarvaTo.Droid.Models.Offline
{
    /// <summary>
    /// Offline downloads through the platform's download manager: each download is handed to it,
    /// and while any is running its progress and status are read back four times a second and reported.
    /// </summary>
    public class AndroidDownloadManager : IDownloadManager
    {
        private static readonly TimeSpan PollInterval = TimeSpan.FromMilliseconds(250);

        private readonly Context _context;
        private readonly DownloadManager _downloadManager;
        private readonly Handler _handler = new Handler(Looper.MainLooper);
        private readonly Dictionary<long, IDownload> _running = new Dictionary<long, IDownload>();
        private readonly object _lock = new object();
        private bool _polling;

        public AndroidDownloadManager(Context context)
        {
            _context = context;
            _downloadManager = (DownloadManager)context.GetSystemService(Context.DownloadService);
        }

        public event EventHandler<IDownload> UpdateProgressAndStatus;

        public event EventHandler<IDownload> DownloadComplete;

        public long Enqueue(IDownload download)
        {
            using (var request = new DownloadManager.Request(Android.Net.Uri.Parse(download.Uri.ToString())))
            {
                request.SetDestinationUri(Android.Net.Uri.FromFile(new File(GarvaTo.Droid.BackgroundAudio.Extensions.ApplicationContextExtensions.CreateFullFilePathFromFileName(_context, download.DownloadPath))));
                request.SetAllowedOverRoaming(false);
                request.SetAllowedNetworkTypes(DownloadNetwork.Mobile | DownloadNetwork.Wifi);
                request.SetNotificationVisibility(DownloadVisibility.Hidden);
                request.SetVisibleInDownloadsUi(false);
                return _downloadManager.Enqueue(request);
            }
        }

        public void ExecuteQueue(params IDownload[] download)
        {
            lock (_lock)
            {
                foreach (var item in download)
                {
                    if (item.DownloadStatus == DownloadStatus.Complete || item.DownloadStatus == DownloadStatus.Downloaded)
                    {
                        continue;
                    }

                    if (item.Id <= 0)
                    {
                        item.Id = Enqueue(item);
                    }

                    _running[item.Id] = item;
                }

                if (!_polling && _running.Count > 0)
                {
                    _polling = true;
                    _handler.PostDelayed(Poll, (long)PollInterval.TotalMilliseconds);
                }
            }
        }

        public void Remove(params IDownload[] downloads)
        {
            var ids = downloads.Where(d => d.Id > 0).Select(d => d.Id).ToArray();
            lock (_lock)
            {
                foreach (var id in ids)
                {
                    _running.Remove(id);
                }
            }

            if (ids.Length > 0)
            {
                _downloadManager.Remove(ids);
            }
        }

        private void Poll()
        {
            List<IDownload> running;
            lock (_lock)
            {
                running = _running.Values.ToList();
            }

            foreach (var download in running)
            {
                Update(download);
            }

            lock (_lock)
            {
                _polling = _running.Count > 0;
                if (_polling)
                {
                    _handler.PostDelayed(Poll, (long)PollInterval.TotalMilliseconds);
                }
            }
        }

        private void Update(IDownload download)
        {
            using (var query = new DownloadManager.Query())
            {
                query.SetFilterById(download.Id);
                using (ICursor cursor = _downloadManager.InvokeQuery(query))
                {
                    if (cursor == null || !cursor.MoveToFirst())
                    {
                        // The platform no longer knows the download: the downloader service removes
                        // it once it has moved the finished file into place (the download is then
                        // complete); otherwise it was removed before it finished.
                        if (download.DownloadStatus == DownloadStatus.Complete)
                        {
                            Untrack(download);
                            return;
                        }

                        Finish(download, DownloadStatus.PermanentFail);
                        return;
                    }

                    var status = (Android.App.DownloadStatus)cursor.GetInt(cursor.GetColumnIndex(DownloadManager.ColumnStatus));
                    var reason = cursor.GetInt(cursor.GetColumnIndex(DownloadManager.ColumnReason));
                    var soFar = cursor.GetLong(cursor.GetColumnIndex(DownloadManager.ColumnBytesSoFar));
                    var total = cursor.GetLong(cursor.GetColumnIndex(DownloadManager.ColumnTotalSizeBytes));

                    if (total > 0)
                    {
                        download.Progress = (double)soFar / total;
                    }

                    switch (status)
                    {
                        case Android.App.DownloadStatus.Successful:
                            if (download.DownloadStatus == DownloadStatus.Complete)
                            {
                                // The downloader service has already moved it into place.
                                Untrack(download);
                                break;
                            }

                            download.Progress = 1;
                            Finish(download, DownloadStatus.Downloaded);
                            break;
                        case Android.App.DownloadStatus.Failed:
                            Logger.Warning(this, "Download {0} failed ({1})", download.Id, reason);
                            Finish(download, reason == (int)Android.App.DownloadError.InsufficientSpace ? DownloadStatus.DiskFullFail : DownloadStatus.PermanentFail);
                            break;
                        default:
                            download.DownloadStatus = status.ToDownloadStatus(reason);
                            Raise(UpdateProgressAndStatus, download);
                            break;
                    }
                }
            }
        }

        private void Untrack(IDownload download)
        {
            lock (_lock)
            {
                _running.Remove(download.Id);
            }
        }

        private void Finish(IDownload download, DownloadStatus status)
        {
            lock (_lock)
            {
                _running.Remove(download.Id);
            }

            download.DownloadStatus = status;
            Raise(UpdateProgressAndStatus, download);
            if (status == DownloadStatus.Downloaded)
            {
                Raise(DownloadComplete, download);
            }
        }

        private void Raise(EventHandler<IDownload> handler, IDownload download)
        {
            if (handler != null)
            {
                handler(this, download);
            }
        }
    }
}

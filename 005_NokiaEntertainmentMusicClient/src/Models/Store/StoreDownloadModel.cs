/*
 * Queues music store purchases for background download into the device music library, keeps an
 * observable list of them, and exposes aggregate counts and status for the UI.
 * BeginDownload(Media) turns each content link into a DownloadItem under an artist/album folder,
 * replaces any list entry with the same id, and hands it to the injected background transfer
 * agent. The agent's complete, stalled and retrying events return to handlers that ignore
 * downloads not in this list and then recompute counts, failure flags and Status through the UI
 * dispatcher. Finished files are announced to the library population on a background thread, and
 * analytics are logged at start, at each completion and when everything has finished. The
 * BackgroundTransferAgent setter must run before any download starts, because it attaches those
 * event handlers.
 */
namespace Nokia.Entertainment.Music.Client.Models.Store
{
    using Nokia.Entertainment.Music.Client.Models.Analytics;
    using Nokia.Entertainment.Music.Client.Models.Download;
    using Nokia.Entertainment.Music.Client.Models.Errors;
    using Nokia.Entertainment.Music.Client.Models.MyMusic.Library;
    using Nokia.Entertainment.Music.Client.Models.Notification;
    using Nokia.Entertainment.Music.Client.Models.Tasks;
    using Nokia.Music.Features.Platform;
    using Nokia.Music.Features.Utilities;
    using Nokia.Music.Types;
    using Nokia.Payments.Products;
    using Windows.Storage;
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading.Tasks;
    using Download = Nokia.Entertainment.Music.Client.Models.Download;

    internal sealed class StoreDownloadModel : NotifyPropertyChangedBase, IStoreDownloadModel
    {
        /// <summary>
        /// Assigned as the Group of every DownloadItem created here.
        /// </summary>
        private const string StoreDownloadGroupKey = "StoreDownloadGroupKey";
        /// <summary>
        /// Taken wherever Downloads is searched or changed from BeginDownload, RetryAll, the agent
        /// event handlers and the analytics tally.
        /// </summary>
        private readonly object _downloadLock = new object();
        private int _activeDownloadCount;
        private IBackgroundTransferAgent _backgroundTransferAgent;
        /// <summary>
        /// Cleared at the start of each BeginDownload(Media) call and set when the failure toast is
        /// shown, so a batch produces at most one failure toast.
        /// </summary>
        private bool _failuresNotified;
        private bool _hasOneOrMorePermanentFailures;
        private bool _hasOneOrMoreTemporaryFailures;
        private StoreDownloadStatus _status;

        public StoreDownloadModel(IDispatcher dispatcher)
            : base(dispatcher)
        {
            this.Downloads = new ObservableCollection<IDownload>();
        }

        [Inject]
        public IMessageDialog MessageDialog { private get; set; }

        [Inject]
        public ILauncher Launcher { private get; set; }

        [Inject]
        public IToastNotification ToastNotification { private get; set; }

        [Inject]
        public IMusicAnalytics MusicAnalytics { private get; set; }

        [Inject]
        public IMyMusicLibraryPopulation MyMusicLibraryPopulation { private get; set; }

        [Inject]
        public IExceptionLogger ExceptionLog { private get; set; }

        [Inject]
        public IBackgroundTransferAgent BackgroundTransferAgent
        {
            private get
            {
                return this._backgroundTransferAgent;
            }

            // Attaches the completion, stall and retry handlers; a null agent throws
            // ArgumentNullException before any handler is attached.
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                this._backgroundTransferAgent = value;
                this._backgroundTransferAgent.DownloadComplete += this.OnDownloadComplete;
                this._backgroundTransferAgent.DownloadStalled += this.OnDownloadStalled;
                this._backgroundTransferAgent.DownloadRetrying += this.OnDownloadRetrying;
            }
        }

        public ObservableCollection<IDownload> Downloads { get; private set; }

        public bool HasOneOrMoreTemporaryFailures
        {
            get
            {
                return this._hasOneOrMoreTemporaryFailures;
            }

            private set
            {
                this.SetProperty(ref this._hasOneOrMoreTemporaryFailures, value, "HasOneOrMoreTemporaryFailures");
            }
        }

        public bool HasOneOrMorePermanentFailures
        {
            get
            {
                return this._hasOneOrMorePermanentFailures;
            }

            private set
            {
                this.SetProperty(ref this._hasOneOrMorePermanentFailures, value, "HasOneOrMorePermanentFailures");
            }
        }

        /// <summary>
        /// For each link the track defaults to media.Description and the album to media.Album; a
        /// MediaItems product with the link's id supplies the track name, and its TakenFrom name as
        /// album, falling back to media.Description when that name is null or empty.
        /// SingleOrDefault throws if two products share the id.
        /// </summary>
        public async Task BeginDownload(Media media)
        {
            var thumbnail = media.ProductImage;
            // Reset so a new batch can raise the failure toast again even if an earlier batch
            // already did.
            this._failuresNotified = false;
            var artist = media.Artist;

            foreach (var contentLink in media.ProductContentLinks)
            {
                var album = media.Album;
                var track = media.Description;
                string contentId = contentLink.Id;

                if (media.MediaItems != null)
                {
                    Product song = media.MediaItems.SingleOrDefault(x => x.Id == contentId);
                    if (song != null)
                    {
                        track = song.Name;
                        if (song.TakenFrom != null && !string.IsNullOrEmpty(song.TakenFrom.Name))
                        {
                            album = song.TakenFrom.Name;
                        }
                        else
                        {
                            album = media.Description;
                        }
                    }
                }

                // A null result means the folder could not be built or the link URI is not
                // absolute; such links are skipped and nothing is queued for them.
                DownloadItem download = await this.CreateDownload(contentId, artist, album, track, contentLink.Uri, thumbnail);
                if (download != null)
                {
                    // An entry with the same id is removed first, so buying or fetching the same
                    // content again replaces the old entry instead of adding a duplicate.
                    lock (this._downloadLock)
                    {
                        var existingDownload = this.Downloads.SingleOrDefault(x => x.Id == contentId);
                        if (existingDownload != null)
                        {
                            this.Downloads.Remove(existingDownload);
                        }

                        this.Downloads.Add(download);
                    }

                    // Calls the private DownloadItem overload, which logs analytics and queues the
                    // transfer; the property refresh that follows sets Status to InProgress while
                    // anything is active.
                    this.BeginDownload(download);
                    this.EvaluateProperties();
                }
            }
        }

        /// <summary>
        /// Only entries in TemporaryFail are retried; the snapshot is taken under the lock and the
        /// items are queued outside it, after each has its retry state reset.
        /// </summary>
        public void RetryAll()
        {
            System.Collections.Generic.IList<IDownload> incompleteAlbumDownloads;
            lock (this._downloadLock)
            {
                incompleteAlbumDownloads = this.Downloads.Where(x => x.DownloadStatus == Download.DownloadStatus.TemporaryFail).ToList();
            }

            foreach (DownloadItem download in incompleteAlbumDownloads)
            {
                download.ResetRetry();

                this.BeginDownload(download);
            }
        }

        /// <summary>
        /// Only AllComplete drops back to Idle; InProgress and SomeFailures are left as they are.
        /// </summary>
        public void ResetStatusToIdle()
        {
            if (this.Status == StoreDownloadStatus.AllComplete)
            {
                this.Status = StoreDownloadStatus.Idle;
            }
        }

        public int ActiveDownloadCount
        {
            get
            {
                return this._activeDownloadCount;
            }

            private set
            {
                this.SetProperty(ref this._activeDownloadCount, value, "ActiveDownloadCount");
            }
        }

        public StoreDownloadStatus Status
        {
            get
            {
                return this._status;
            }

            private set
            {
                this.SetProperty(ref this._status, value, "Status");
            }
        }

        /// <summary>
        /// Returns the primary title of the newest entry, or an empty string when the list is
        /// empty.
        /// </summary>
        public string SingleActiveItemName
        {
            get
            {
                IDownload download;
                lock (this._downloadLock)
                {
                    // Pick the download with the most recent creation time.
                    download = this.Downloads.OrderByDescending(x => x.CreationTime).FirstOrDefault();
                }

                if (download == null)
                {
                    return string.Empty;
                }

                return download.DisplayTitlePrimary;
            }
        }

        /// <summary>
        /// The file name is the sanitised track plus ".mp3"; when sanitising leaves nothing,
        /// "Unknown" followed by the current server tick count is used instead. The display title
        /// uses the raw track, or the file name when the track is empty.
        /// </summary>
        private async Task<DownloadItem> CreateDownload(string id, string artist, string album, string track, string url, Uri thumbnail)
        {
            var folder = await this.BuildFolder(artist, album);

            if (folder != null)
            {
                string fileName = StringExtensions.SanitiseFileElement(track);
                fileName = string.IsNullOrEmpty(fileName) ? "Unknown" + ServerTime.UtcNow.Ticks : fileName;
                fileName += ".mp3";

                Uri uri;

                // An invalid or relative URL gives null, so the caller skips this link.
                if (!Uri.TryCreate(url, UriKind.Absolute, out uri))
                {
                    return null;
                }

                DownloadItem download = new DownloadItem(this.Dispatch, folder)
                {
                    Id = id,
                    FileName = fileName,
                    Uri = uri,
                    Thumbnail = thumbnail,
                    DisplayTitlePrimary = string.IsNullOrEmpty(track) ? fileName : track,
                    DisplayTitleSecondary = artist,
                    Group = StoreDownloadGroupKey,
                    Encrypt = false,
                    ShouldPrioritise = true,
                    GenerateUniqueFilename = true
                };

                return download;
            }

            return null;
        }

        /// <summary>
        /// Builds MusicLibrary/artist/album, opening folders that already exist. When the artist
        /// sanitises to empty, the album is ignored and the library root is returned; when only the
        /// album is empty, the artist folder is returned.
        /// </summary>
        private async Task<StorageFolder> BuildFolder(string artist, string album)
        {
            artist = StringExtensions.SanitiseFileElement(artist);
            var unusableFolder = KnownFolders.MusicLibrary;

            if (!String.IsNullOrEmpty(artist))
            {
                try
                {
                    unusableFolder = await unusableFolder.CreateFolderAsync(artist, CreationCollisionOption.OpenIfExists);

                    album = StringExtensions.SanitiseFileElement(album);

                    if (!string.IsNullOrEmpty(album))
                    {
                        unusableFolder = await unusableFolder.CreateFolderAsync(album, CreationCollisionOption.OpenIfExists);
                    }
                }
                catch (Exception ex)
                {
                    // Any failure while creating folders is logged, the user is shown the download
                    // problem dialog, and null makes the caller skip this link.
                    this.ExceptionLog.LogException(ex);
                    this.ShowDownLoadError();
                    return null;
                }
            }

            return unusableFolder;
        }

        /// <summary>
        /// Offers an OK command and a FAQ command that launches the support page.
        /// </summary>
        private async Task ShowDownLoadError()
        {
            await this.MessageDialog.ShowAsync(
                        Strings.Translation.NotificationDownloadProblemBody,
                        Strings.Translation.NotificationDownloadProblemTitle,
                        new[]
                        {
                            new MessageDialogCommand(MessageDialogCommandType.Ok), 
                            new MessageDialogCommand(MessageDialogCommandType.FAQ, () => this.Launcher.LaunchSupportAsync())
                        });
        }

        /// <summary>
        /// The start is logged to analytics before the item is handed to the transfer agent.
        /// </summary>
        private void BeginDownload(DownloadItem download)
        {
            this.MusicAnalytics.LogDownloadStart(download);

            this.BackgroundTransferAgent.QueueDownload(download);
        }

        /// <summary>
        /// Downloads from other owners are ignored; for ours only the aggregate properties are
        /// refreshed, on the UI thread.
        /// </summary>
        private void OnDownloadStalled(IDownload download)
        {
            lock (this._downloadLock)
            {
                if (!this.Downloads.Contains(download))
                {
                    return;
                }
            }

            this.Dispatch.ToUiLazy(this.EvaluateProperties);
        }

        /// <summary>
        /// Returns unless every download in the batch belongs to this list, then refreshes the
        /// aggregate properties.
        /// </summary>
        private void OnDownloadRetrying(System.Collections.Generic.List<Nokia.Entertainment.Music.Client.Models.Download.IDownload> downloads)
        {
            if (!downloads.All(x => this.Downloads.Contains(x)))
            {
                return;
            }

            this.Dispatch.ToUiLazy(this.EvaluateProperties);
        }

        /// <summary>
        /// Analytics are logged for any final status, but only a Complete download with a
        /// StorageFile result is passed to the library population, which runs on a background
        /// thread.
        /// </summary>
        private void OnDownloadComplete(IDownload download)
        {
            lock (this._downloadLock)
            {
                if (!this.Downloads.Contains(download))
                {
                    return;
                }
            }

            if (download.DownloadStatus == Download.DownloadStatus.Complete)
            {
                var file = (StorageFile)download.ResultantFile;

                if (file != null)
                {
                    this.Dispatch.ToBackground(async () =>
                        {
                            await this.MyMusicLibraryPopulation.NotifyNewSong(file);
                        });
                }
            }

            this.MusicAnalytics.LogDownloadCompleted(download);
            this.Dispatch.ToUiLazy(this.EvaluateProperties);
        }

        private void SortDownloads()
        {
            lock (this._downloadLock)
            {
                for (var i = this.Downloads.Count - 1; i >= 0; i--)
                {
                    for (var j = 1; j <= i; j++)
                    {
                        var previous = this.Downloads[j - 1];
                        var current = this.Downloads[j];
                        if (this.DownloadComparison(previous, current) > 0)
                        {
                            this.Downloads.Remove(previous);
                            this.Downloads.Insert(j, previous);
                        }
                    }
                }
            }
        }

        private int DownloadComparison(IDownload a, IDownload b)
        {
            var result = a.DownloadStatus.CompareTo(b.DownloadStatus);

            if (result != 0)
            {
                return a.CreationTime.CompareTo(b.CreationTime);
            }

            return 0;
        }

        /// <summary>
        /// Status precedence is any active entry, then any failure, then all complete; an empty
        /// list ends as AllComplete. For example, with one Complete, one TemporaryFail and one
        /// active entry, the count is 1, the temporary flag is true and Status is InProgress; once
        /// the active entry completes, Status becomes SomeFailures and the failure toast is shown.
        /// </summary>
        private void EvaluateProperties()
        {
            this.ActiveDownloadCount = this.Downloads.Count(x => x.DownloadStatus.IsActive());
            this.HasOneOrMoreTemporaryFailures = this.Downloads.Any(x => x.DownloadStatus == Download.DownloadStatus.TemporaryFail);
            this.HasOneOrMorePermanentFailures = this.Downloads.Any(x => x.DownloadStatus == Download.DownloadStatus.PermanentFail);

            if (this.Downloads.Any(x => x.DownloadStatus.IsActive()))
            {
                this.Status = StoreDownloadStatus.InProgress;
            }
            else if (this.Downloads.Any(x => x.DownloadStatus.IsFailure()))
            {
                this.Status = StoreDownloadStatus.SomeFailures;

                if (!this._failuresNotified)
                {
                    this._failuresNotified = true;
                    this.ToastNotification.StoreDownloadsFailures();
                }
            }
            else
            {
                this.Status = StoreDownloadStatus.AllComplete;
                // The completion toast is raised on every refresh that reaches this branch.
                this.ToastNotification.StoreDownloadsComplete();
            }

            // Send total download analytics once all downloads have finished.
            if (this.Status == StoreDownloadStatus.AllComplete)
            {
                // Statuses other than Complete, TemporaryFail and PermanentFail count toward the
                // total only.
                int totalNoOfDownloads = 0, noOfDownloadsSucceeded = 0, noOfDownloadsTemporaryFail = 0, noOfDownloadsPermanentFail = 0;
                lock (this._downloadLock)
                {
                    totalNoOfDownloads = this.Downloads.Count;

                    foreach (var download in this.Downloads)
                    {
                        switch (download.DownloadStatus)
                        {
                            case Download.DownloadStatus.Complete:
                                noOfDownloadsSucceeded++;
                                break;
                            case Download.DownloadStatus.TemporaryFail:
                                noOfDownloadsTemporaryFail++;
                                break;
                            case Download.DownloadStatus.PermanentFail:
                                noOfDownloadsPermanentFail++;
                                break;
                        }
                    }
                }

                // Send Total analytics
                MusicAnalytics.LogDownloadTotalOnCompletion(
                    totalNoOfDownloads,
                    noOfDownloadsSucceeded,
                    noOfDownloadsTemporaryFail,
                    noOfDownloadsPermanentFail);
            }
        }
    }
}

namespace Nokia.Media.MusicClient.ViewModels.Radio
{
    using Nokia.Media.AudioAgent.Core.Models.Radio;
    using Nokia.Media.MusicClient.Models.DownloadWorkflow;
    using Nokia.Media.MusicClient.Models.Radio.Offline;
    using Nokia.Music.Types;
    using Nokia.Service.Media.Types.Radio;
    using Nokia.Utilities.Phone.Application;
    using System;
    using System.Threading;

    /// <summary>
    /// This is the view model for offline radio mixes displayed by the background audio user localRadioOfflineStations
    /// <para />
    /// Note: This is not the model class for the offline radio feature
    /// </summary>
    public sealed class RadioOfflineViewModelEntry : ViewModelEntryWithDownloadBase
    {
        private readonly IOfflineRadio _radio;
        private readonly SemaphoreSlim _trackLock = new SemaphoreSlim(1);
        private readonly Mix _station;
        private DateTime _lastRefreshed;
        private bool _isMixSufficientlyDownloaded;
        private bool _isReadyForRefresh;
        private bool _isDeleting;
        private bool _isRefreshing;
        private int? _tracksAvailableToPlay = null;

        /// <summary>
        /// Initialises a new instance of a radio offline view model.
        /// </summary>
        /// <param name="dispatcher">A dispatcher which guarantees all downloads run on a different thread.</param>
        /// <param name="station">The mix to be displayed in this view.</param>
        /// <param name="radio">Offline radio data store</param>
        public RadioOfflineViewModelEntry(IApplicationDispatcherService dispatcher, Mix station, IOfflineRadio radio) : base(dispatcher)
        {
            if (station == null)
            {
                throw new ArgumentNullException("station");
            }

            this._station = station;
            this._radio = radio;
            // A new entry can be refreshed until a download is attached; InitialiseValues later
            // ties this to whether Download is null.
            this.IsReadyForRefresh = true;
            // Entries start as pending so the progress message shows a queued state before any
            // download is attached.
            this.DownloadState = DownloadState.DownloadPending;
        }

        /// <summary>
        /// Initialises a new instance of a radio offline view model.
        /// </summary>
        /// <param name="dispatcher">A dispatcher which guarantees all downloads run on a different thread.</param>
        /// <param name="station">The mix to be displayed in this view.</param>
        /// <param name="radio">Offline radio data store</param>
        /// <param name="downloadPending">True if the download is pending, False otherwise.</param>
        public RadioOfflineViewModelEntry(IApplicationDispatcherService dispatcher, Mix station, IOfflineRadio radio, bool downloadPending)
            : this(dispatcher, station, radio)
        {
            // Applied after the base constructor chain, so this value overrides whatever the
            // three-argument constructor left behind.
            this.DownloadPending = downloadPending;
        }

        #region Public properties

        /// <summary>
        /// Gets the bitmap to use as an image.
        /// </summary>
        public Uri Artwork200x200
        {
            get { return this._station.Thumb200Uri; }
        }

        /// <summary>
        /// Gets a value indicating whether the mix is of type PlayMe.
        /// </summary>
        public bool IsPlayMe
        {
            get { return this._station.Type() == MusicSourceType.PlayMe; }
        }

        /// <summary>
        /// Gets a value indicating whether the mix has any tracks that can be played.
        /// </summary>
        public bool IsReadyToPlay
        {
            // Being sufficiently downloaded is not enough: an expired mix is never reported as
            // playable, whatever is stored.
            get { return this._isMixSufficientlyDownloaded && !this.IsExpired; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the entry has been marked for deletion.
        /// </summary>
        public bool IsDeleting
        {
            get
            {
                return this._isDeleting;
            }

            set
            {
                this.SetProperty(ref this._isDeleting, value, () => this.IsDeleting);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the entry is being refreshed.
        /// </summary>
        public bool IsRefreshing
        {
            get
            {
                return this._isRefreshing;
            }

            set
            {
                this.SetProperty(ref this._isRefreshing, value, () => this.IsRefreshing);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the mix has enough to play.
        /// </summary>
        public bool IsMixSufficientlyDownloaded
        {
            get
            {
                return this._isMixSufficientlyDownloaded;
            }

            set
            {
                if (this.SetProperty(ref this._isMixSufficientlyDownloaded, value, () => this.IsMixSufficientlyDownloaded))
                {
                    // IsReadyToPlay is derived from this flag, so bindings must be told whenever
                    // it changes.
                    this.RaisePropertyChanged(() => this.IsReadyToPlay);
                }

                // With no download running and none queued, an insufficient mix can only mean the
                // download failed, so the error text is shown. This runs on every set, even when
                // the value did not change.
                if (this.Download == null && !this.DownloadPending && !this._isMixSufficientlyDownloaded)
                {
                    this.ProgressMessage = Translations.Resource.DownloadStateError;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the element is ready to be refreshed.
        /// This can be false if a refresh is currently in progress or if the mix failed to download.
        /// </summary>
        public bool IsReadyForRefresh
        {
            get
            {
                return this._isReadyForRefresh;
            }

            private set
            {
                this.SetProperty(ref this._isReadyForRefresh, value, () => this.IsReadyForRefresh);
            }
        }

        /// <summary>
        /// Gets the name of this mix.
        /// </summary>
        public string Name
        {
            get { return this._station.Name; }
        }

        /// <summary>
        /// Gets a value indicating whether the mix contains explicit content.
        /// </summary>
        public bool ParentalAdvisory
        {
            get { return this._station.ParentalAdvisory; }
        }

        /// <summary>
        /// Gets the underlying representation of this view model.
        /// </summary>
        public Mix Station
        {
            get { return this._station; }
        }

        /// <summary>
        /// Gets or sets the date and time this mix was last refreshed.
        /// </summary>
        public DateTime LastRefreshed
        {
            get
            {
                return this._lastRefreshed;
            }

            set
            {
                if (this.SetProperty(ref this._lastRefreshed, value, () => this.LastRefreshed))
                {
                    // Expiry, playability and the expiry text all derive from LastRefreshed, so
                    // each is re-raised when it changes.
                    this.RaisePropertyChanged(() => this.IsExpired);
                    this.RaisePropertyChanged(() => this.IsReadyToPlay);
                    this.RaisePropertyChanged(() => this.DisplayExpiredText);
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the mix needs to be refreshed.
        /// </summary>
        public bool IsExpired
        {
            get
            {
                // Expired once fewer than one whole day remains, that is from day 30 after the
                // last refresh onwards.
                return this.NumberOfDaysUntilRefreshRequired() < 1;
            }
        }

        /// <summary>
        /// Gets the text to display next to the refresh icon on the localRadioOfflineStations
        /// </summary>
        public string ExpiresText
        {
            get
            {
                if (this.IsExpired)
                {
                    return Translations.Resource.RadioOfflineRefreshText;
                }

                // The singular or plural format is picked from the day count; for example, with 1
                // day left the singular resource is formatted with 1.
                return Translations.Resource.RadioOfflineExpiry + string.Format(
                    this.NumberOfDaysUntilRefreshRequired() == 1 ?
                        Translations.Resource.RadioOfflineExpirySingular :
                        Translations.Resource.RadioOfflineExpiryPlural,
                    this.NumberOfDaysUntilRefreshRequired());
            }
        }

        /// <summary>
        /// Gets a value indicating whether to show the expiry or refresh text on the UI
        /// </summary>
        public bool DisplayExpiredText
        {
            get
            {
                // The expiry text appears only from day 20 after the refresh (about 10 days left)
                // and never while progress is shown.
                var display = !this.DisplayProgress && this.LastRefreshed.AddDays(20d) <= DateTime.UtcNow;
                if (display)
                {
                    // Raising ExpiresText here keeps the day count current each time the UI reads
                    // this property.
                    this.RaisePropertyChanged(() => this.ExpiresText);
                }

                return display;
            }
        }

        #endregion Public properties

        /// <summary>
        /// Initialises all class variables.
        /// </summary>
        protected override void InitialiseValues()
        {
            base.InitialiseValues();
            // A refresh is allowed only while no download is attached.
            this.IsReadyForRefresh = this.Download == null;
            // Clearing the cached count forces the next completed element to query the store
            // again.
            this._tracksAvailableToPlay = null;
        }

        /// <summary>
        /// Handles the event when the download element is finished.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event arguments.</param>
        protected override async void OnElementDownloadCompleted(object sender, IDownloadElement e)
        {
            try
            {
                // Completion events can overlap; the lock keeps the read-and-increment of the
                // cached count from interleaving.
                await this._trackLock.WaitAsync();
                if (!this._tracksAvailableToPlay.HasValue)
                {
                    // don't make this call twice if we've already established that it's unavailable
                    this._tracksAvailableToPlay = await this._radio.GetTracksAvailable(this._station);
                }
                else if (e.FileType == "m4a" && !this._radio.IsBrokenDownloadElement(e))
                {
                    this._tracksAvailableToPlay = this._tracksAvailableToPlay + 1;
                    // More than 10 playable tracks are required; for example, 10 gives false and
                    // 11 gives true.
                    this.IsMixSufficientlyDownloaded = this._tracksAvailableToPlay > 10;
                }
            }
            finally
            {
                // Released in finally so a failing store call cannot leave later completions
                // waiting forever.
                this._trackLock.Release();
            }
        }

        /// <summary>
        /// Gets a number of days until the mixed needs to be refreshed
        /// </summary>
        /// <returns>A number of days until the mixed needs to be refreshed</returns>
        public int NumberOfDaysUntilRefreshRequired()
        {
            // TimeSpan.Days truncates, so 29 days and 23 hours counts as 29 and leaves 1 day.
            var daysSinceRefresh = (DateTime.UtcNow - this.LastRefreshed).Days;
            // The refresh window is 30 days; the result goes to zero or negative once the window
            // has passed.
            return 30 - daysSinceRefresh;
        }

        /// <summary>
        /// Assigns the progress message based on the download state.
        /// </summary>
        protected override void AssignProgressMessage()
        {
            switch (this.DownloadState)
            {
                case DownloadState.NotStarted:
                    break;
                case DownloadState.Complete:
                case DownloadState.DownloadFinished:
                    this.SetToFinishState();
                    break;
                case DownloadState.DownloadPending:
                case DownloadState.Downloading:
                    // During a refresh the updating text shows the percentage rounded up; for
                    // example, a progress of 0.421 shows 43.
                    if (this.IsRefreshing)
                    {
                        this.ProgressMessage = string.Format(Translations.Resource.RadioOfflineStateUpdating, Math.Ceiling(this.Progress * 100f));
                    }
                    else
                    {
                        base.AssignProgressMessage();
                    }

                    break;
                default:
                    base.AssignProgressMessage();
                    break;
            }
        }

        /// <summary>
        /// Sets the state to Finish.
        /// </summary>
        private void SetToFinishState()
        {
            // Playability after a finished download is read from the store, not from the tracked
            // count.
            var available = this._radio.IsReadyToPlay(this.Station);
            this.ProgressMessage = available ? Translations.Resource.DownloadStateFinished : Translations.Resource.DownloadStateError;
            this.IsMixSufficientlyDownloaded = available;
            // A finished download always makes the entry refreshable again, whether it succeeded
            // or failed.
            this.IsReadyForRefresh = true;
        }

        /// <summary>
        /// Assigns progress message based on the download state.
        /// </summary>
        /// <param name="download">The download to assign the message check the state.</param>
        protected override void AssignStateMessage(IDownload download)
        {
            // All state changes go through AssignProgressMessage so refresh wording and finish
            // handling stay in one place.
            this.AssignProgressMessage();
        }
    }
}

/*
 * Drives an album details page. Init rebuilds the album from JSON, and the first ResumeHookAsync
 * fetches full details in the background. The fetch fills Tracks with wrapped rows that the play,
 * shuffle, download, retry, remove and add-to-playlist commands act on. Every play or download
 * command is gated on unlimited on-demand being allowed and shows an upsell otherwise. Between
 * ResumeHookAsync and PauseHook the view model listens to player and librarian events and updates
 * the matching rows' highlight, download status and progress.
 */
namespace GarvaTo.ViewModels.Search
{
    using System;
    using GarvaTo.Features.Extensions;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Threading.Tasks;
    using GarvaTo.Commands;
    using GarvaTo.Features;
    using GarvaTo.Features.Extensions;
    using GarvaTo.Features.Helpers;
    using GarvaTo.Features.Library;
    using GarvaTo.Features.Library.Types;
    using GarvaTo.Features.Cloud;
    using GarvaTo.Features.Player;
    using GarvaTo.Features.Types.Dialog;
    using GarvaTo.Features.UserHistory.Schema;
    using GarvaTo.Features.Utilities.Collections;
    using GarvaTo.Features.Utilities.Logging;
    using GarvaTo.Navigation;
    using GarvaTo.Strings;
    using Nokia.Music.Types;
    using GarvaTo.ViewModels.Library;
    using Cirrious.MvvmCross.ViewModels;
    using GarvaTo.Converters;
    using GarvaTo.Features.Download;
    using GarvaTo.Features.Environment;
    using GarvaTo.Features.Upsell;
    using Nokia.Music;

    /// <summary>
    /// Exposes album data, artwork and per-track rows for binding. It relies on the base class for
    /// Dispatcher, PlayerModel, MusicClient, IsLoading and ShowViewModel.
    /// </summary>
    public class AlbumDetailsViewModel : PlaylistsExtentionViewModel
    {
        #region Fields

        /// <summary>
        /// Starts playback of a chosen track within the album's full track list.
        /// </summary>
        private readonly IInitiatePlayback _initiatePlaybackModel;
        /// <summary>
        /// Local library that adds, retries and deletes downloads and raises the song and album
        /// download events handled below.
        /// </summary>
        private readonly ILibrarian _librarian;
        private readonly IOnDemandConfiguration _onDemandConfiguration;
        private readonly IUpsellService _upsellService;
        /// <summary>
        /// Store settings; ShowKebab reads its on-demand setting.
        /// </summary>
        private readonly ICurrentStoreConfiguration _config;

        /// <summary>
        /// Starts true so the take-offline action is enabled before any details are fetched.
        /// FetchAlbumDetail and OnDownloadAlbumCommand later overwrite it.
        /// </summary>
        private bool _enableTakeOffline = true;
        private Product _album;
        private Uri _defaultArtworkUri;
        private ThumbnailSet _artwork;
        /// <summary>
        /// Stays false until a fetch succeeds; ResumeHookAsync uses it to choose between fetching
        /// details and only refreshing download states.
        /// </summary>
        private bool _detailsFetched;
        private string _albumInfo;
        private bool _showArtistInfoLink;

        #endregion

        #region Constructor

        public AlbumDetailsViewModel(IInitiatePlayback initiatePlaybackModel,
            ILibrarian librarian,
            IUpsellService upsellSerivce,
            IOnDemandConfiguration onDemandConfiguration,
            ICurrentStoreConfiguration config)
        {
            _initiatePlaybackModel = initiatePlaybackModel;
            // The collection is created and given the dispatcher here, before any resume or event
            // handler can touch Tracks.
            Tracks = new OptimisedObservableCollection<ProductWrapper>();
            Tracks.SetDispatcher(Dispatcher);
            _librarian = librarian;
            _onDemandConfiguration = onDemandConfiguration;
            _upsellService = upsellSerivce;
            _config = config;
        }
        #endregion

        #region Public Properties

        public override NavigationPage NavigationPageName
        {
            get { return NavigationPage.AlbumPage; }
        }

        protected override bool SupportsMiniPlayer
        {
            get { return true; }
        }

        public OptimisedObservableCollection<ProductWrapper> Tracks { get; private set; }

        /// <summary>
        /// Wraps ShowKebab in a delegate, so the value is read again on every call rather than
        /// captured once.
        /// </summary>
        public Func<bool> ShowKebabAction
        {
            get { return () => ShowKebab; }
        }

        public bool ShowKebab
        {
            get
            {
                // True when unlimited on-demand is allowed by the store, or when the upsell
                // service wants an upsell shown for on-demand tracks.
                return _config.OnDemandSettings.UnlimitedOnDemandAllowed || _upsellService.ShowUpsellForOnDemandTracks();
            }
        }

        public Product Album
        {
            get
            {
                return _album;
            }

            // Setting Album through this setter raises change notification. Init writes _album
            // directly, so no notification is raised there.
            private set
            {
                _album = value;
                this.RaisePropertyChanged(() => Album);
            }
        }
        
        public ThumbnailSet Artwork
        {
            get
            {
                return _artwork;
            }

            set
            {
                SetProperty(ref _artwork, value);
            }
        }

        public Uri DefaultArtworkUri
        {
            get
            {
                return _defaultArtworkUri;
            }

            set
            {
                SetProperty(ref _defaultArtworkUri, value);
            }
        }

        public bool DetailsFetched
        {
            get { return _detailsFetched; }
            set { SetProperty(ref _detailsFetched, value); }
        }

        public bool EnableTakeOffline
        {
            get { return _enableTakeOffline; }
            set { SetProperty(ref _enableTakeOffline, value); }
        }

        public string AlbumInfo
        {
            get { return _albumInfo; }
            private set { SetProperty(ref _albumInfo, value); }
        }

        public bool ShowArtistInfoLink
        {
            get { return _showArtistInfoLink; }
            set { SetProperty(ref _showArtistInfoLink, value); }
        }

        /// <summary>
        /// Each command property builds a new command object on every read, so callers should not
        /// expect the same instance twice.
        /// </summary>
        public IAsyncMusicCommand<ProductWrapper> PlayTrackCommand
        {
            get
            {
                return new AsyncCommand<ProductWrapper>(OnPlayTrackCommand);
            }
        }

        public IAsyncMusicCommand PlayCommand
        {
            get
            {
                return new AsyncCommand(OnPlayCommand);
            }
        }

        public IAsyncMusicCommand ShufflePlayCommand
        {
            get
            {
                return new AsyncCommand(OnShufflePlayCommand);
            }
        }

        public IAsyncMusicCommand DownloadAlbumCommand
        {
            get
            {
                return new AsyncCommand(OnDownloadAlbumCommand);
            }
        }

        public IMusicCommand ArtistInfoNavigateCommand
        {
            get
            {
                return new Command(OnArtistInfoNavigateCommand);
            }
        }

        public IAsyncMusicCommand<ProductWrapper> DownloadTrackCommand
        {
            get
            {
                return new AsyncCommand<ProductWrapper>(OnDownloadTrackCommand);
            }
        }

        public IAsyncMusicCommand<ProductWrapper> AddProductToPlaylist
        {
            get
            {
                return new AsyncCommand<ProductWrapper>(DoAddProductToPlaylist);
            }
        }

        /// <summary>
        /// True when at least one row is not yet offline. FetchAlbumDetail assigns it to
        /// EnableTakeOffline. An empty track list gives false.
        /// </summary>
        private bool IsAlbumOfflined
        {
            get { return Tracks.AnySafe(x => !x.IsOffline); }
        }
        public IMusicCommand<ProductWrapper> TrackDownloadErrorCommand
        {
            get
            {
                return new Command<ProductWrapper>(OnTrackDownloadErrorCommand);
            }
        }

        public IAsyncMusicCommand<ProductWrapper> RetryDownload
        {
            get
            {
                return new AsyncCommand<ProductWrapper>(OnRetryDownload);
            }
        }

        public IAsyncMusicCommand<ProductWrapper> RemoveDownload
        {
            get
            {
                return new AsyncCommand<ProductWrapper>(OnRemoveDownload);
            }
        } 
        #endregion

        #region Public Methods

        /// <summary>
        /// Must run before ResumeHookAsync, since FetchAlbumDetail and BuildAlbumInfoString read
        /// the album set here.
        /// </summary>
        public void Init(string albumJson, bool showArtistInfoLink)
        {
            _album = SerialisationHelper.DeserialiseFromString<Product>(albumJson);
            // Takes the first non-null thumbnail, smallest size first. For example, if only the
            // 200 and 320 URIs exist, the 200 one is used.
            _defaultArtworkUri = _album.Thumb100Uri ?? _album.Thumb200Uri ?? _album.Thumb320Uri;

            if (_album.Thumb100Uri != null)
            {
                // Artwork is only preset when the 100 thumbnail exists. Otherwise it stays null
                // until FetchAlbumDetail fills it from the fetched album.
                this.Artwork = _album.ThumbnailSet;
            }

            AlbumInfo = BuildAlbumInfoString();
            // The artist link is never shown for various-artists albums, whatever the caller asks
            // for.
            ShowArtistInfoLink = showArtistInfoLink && !_album.VariousArtists;
        }

        /// <summary>
        /// The first resume fetches details on a background path. Later resumes only re-sync rows
        /// with the librarian's current downloads, because events may have been missed while
        /// paused.
        /// </summary>
        public async override Task ResumeHookAsync(bool suppressNavigation = false)
        {
            if (!_detailsFetched)
            {
                Dispatcher.ToBackground(FetchAlbumDetail);
            }
            else
            {
                UpdateDownloadingItemsState();
            }

            EnableTakeOffline = true;

            // Each resume adds these handlers and PauseHook removes them. The two must stay
            // paired, or handlers would pile up and run more than once per event.
            PlayerModel.PlayerDetailsChanged += PlayerOnPlayerDetailsChanged;
            _librarian.DownloadSongStatusChangedEventHandler += OnLibrarianDownloadSongStatusChanged;
            _librarian.DownloadSongProgressChangedEventHandler += OnLibrarianDownloadSongProgressChanged;
            _librarian.DownloadAlbumStatusChangedEventHandler += OnLibrarianDownloadAlbumStatusChanged;

            await base.ResumeHookAsync(suppressNavigation);
        }

        public override void PauseHook()
        {
            base.PauseHook();
            PlayerModel.PlayerDetailsChanged -= PlayerOnPlayerDetailsChanged;
            _librarian.DownloadSongStatusChangedEventHandler -= OnLibrarianDownloadSongStatusChanged;
            _librarian.DownloadSongProgressChangedEventHandler -= OnLibrarianDownloadSongProgressChanged;
            _librarian.DownloadAlbumStatusChangedEventHandler -= OnLibrarianDownloadAlbumStatusChanged;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Resolves the album id if needed, fetches the full album, and replaces Tracks with
        /// wrapped rows marked against the library's song ids. DetailsFetched is set only on
        /// success, so a failed fetch is tried again on the next resume.
        /// </summary>
        private async Task FetchAlbumDetail()
        {
            if (this.Album == null)
            {
                Logger.Warning(this, "FetchAlbumDetail: Album is null - cannot fetch detail");
                MessageBoxService.ShowGarvaToError(ErrorState.DataError, "ADVM2");
                return;
            }

            // An album with no id but with tracks gets its id from the first track's product,
            // using the album that track was taken from.
            if (string.IsNullOrEmpty(this.Album.Id) && Album.Tracks.AnySafe())
            {
                Logger.Info(this, "FetchAlbumDetail: no album id - fetching album via track");
                var response = await MusicClient.GetProductAsync(this.Album.Tracks[0].Id, GlobalCancellationToken);
                if (response.Succeeded)
                {
                    this.Album.Id = response.Result.TakenFrom?.Id;
                }
            }

            // If the id is still empty after the track lookup, the same data error is shown and
            // nothing more happens. IsLoading is not touched on these early returns.
            if (string.IsNullOrEmpty(this.Album.Id))
            {
                Logger.Warning(this, "FetchAlbumDetail: Album.Id is null - cannot fetch detail");
                MessageBoxService.ShowGarvaToError(ErrorState.DataError, "ADVM2");
                return;
            }

            IsLoading = true;
            DetailsFetched = false;

            Response<Product> albumResponse = await MusicClient.GetProductAsync(this.Album.Id, GlobalCancellationToken);
            if (albumResponse.Succeeded)
            {
                // Replaces the album from Init with the fetched one, which raises change
                // notification through the setter.
                Album = albumResponse.Result;
                // Keeps artwork already set by Init and falls back to the fetched album's
                // thumbnails only when none was set.
                if (Artwork == null)
                {
                    Artwork = Album.ThumbnailSet;
                }

                List<ProductWrapper> list =
                    albumResponse.Result.Tracks.Wrap(albumResponse.Result, Dispatcher, _librarian.FetchSongIds());

                // Highlights the currently playing song only while the player is streaming.
                if (PlayerModel.PlayerDetails != null && PlayerModel.PlayerDetails.IsStreaming)
                {
                    list.HighlightPlayingItem(PlayerModel.PlayerDetails.SongId);
                }

                Tracks.ReplaceWith(list);
                EnableTakeOffline = IsAlbumOfflined;
                // This can only keep or clear the flag set in Init. A various-artists result hides
                // the link, but a hidden link is never turned back on.
                this.ShowArtistInfoLink = ShowArtistInfoLink && !Album.VariousArtists;

                // The info string is only rebuilt when Init produced an empty one.
                if (string.IsNullOrWhiteSpace(_albumInfo))
                {
                    AlbumInfo = BuildAlbumInfoString();
                }

                // Runs after ReplaceWith, so that in-progress downloads are marked on the new rows
                // rather than the discarded ones.
                UpdateDownloadingItemsState();
                
                DetailsFetched = true;
            }
            else
            {
                MessageBoxService.ShowGarvaToError(albumResponse.AsGarvaToError(), "ADVM1");
            }

            IsLoading = false;
        }

        /// <summary>
        /// Joins genre, year and a pluralised track count with commas. For example, genre Rock,
        /// release year 2010 and 12 tracks give "Rock, 2010, " followed by the converter's text for
        /// 12.
        /// </summary>
        private string BuildAlbumInfoString()
        {
            var albumInfo = new List<string>();

            // Only the first genre is used.
            if (Album.Genres.AnySafe())
            {
                albumInfo.Add(Album.Genres[0].Name);
            }

            // A null release date compares as false here, so the year is left out.
            if (Album.StreetReleaseDate > DateTime.MinValue)
            {
                albumInfo.Add(Album.StreetReleaseDate.Value.Year.ToString(CultureInfo.CurrentUICulture));
            }

            // The track count is always appended, through the pluralisation converter with the
            // "C_AlbumPageTrackCount" resource key.
            albumInfo.Add((string)new StringPluralisationConverter().Convert(Album.TrackCount, typeof(string), "C_AlbumPageTrackCount", CultureInfo.CurrentUICulture));

            return string.Join(", ", albumInfo);
        }

        private void UpdateDownloadingItemsState()
        {
            // Marks rows whose songs the librarian reports as downloading.
            Tracks.UpdateDownloadingProducts(_librarian.GetDownloadingSongs());
        }

        private Task OnPlayTrackCommand(ProductWrapper track)
        {
            if (_onDemandConfiguration.IsUnlimitedOnDemandAllowed)
            {
                NavigationAnalyticsCollector.RegisterControl(NavigationControl.DetailsAlbumSongImage);
                // Plays the tapped track with the whole album as the queue.
                return _initiatePlaybackModel.Play(track.Details, Album.Tracks.ToArray());
            }
            _upsellService.ShowOnDemandPlayTracksUpsellIfApplicable();
            return Task.FromResult(0);
        }

        /// <summary>
        /// Downloads a row that is not yet offline. An offline row, a migrated one, or any tap
        /// without network instead opens the library page for the track.
        /// </summary>
        private async Task OnDownloadTrackCommand(ProductWrapper track)
        {
            if (_onDemandConfiguration.IsUnlimitedOnDemandAllowed)
            {
                if (DeviceDetails.IsNetworkAvailable)
                {
                    NavigationAnalyticsCollector.RegisterControl(NavigationControl.DetailsSongDownloadButton);

                    if (track?.Details == null)
                    {
                        return;
                    }

                    // The Success case returns without navigating. The migration case clears the
                    // status, marks the row offline and falls through to the library navigation.
                    // Any other result marks the row as an error and returns.
                    if (!track.IsOffline)
                    {
                        track.DownloadStatus = DownloadStatus.InProgress;
                        AddProductResult result = await _librarian.AddSong(Song.FromProduct(track.Details, 0, false));
                        switch (result.Status)
                        {
                            case AddProductOperationState.Success:
                                track.IsOffline = true;
                                return;

                            case AddProductOperationState.MigrationDataUpgradeSuccessful:
                                {
                                    track.DownloadStatus = DownloadStatus.None;
                                    track.IsOffline = true;
                                    break;
                                }

                            default:
                                {
                                    track.DownloadStatus = DownloadStatus.Error;
                                    return;
                                }
                        }
                    }
                }

                // Before serialising, the album's performer is replaced by the library album's
                // artist id, when the library knows the album.
                var currentAlbum = _librarian.FetchAlbumDetails(track.Details.TakenFrom.Id);
                if (currentAlbum != null)
                {
                    track.Details.TakenFrom.Performers = new[] { new Artist { Id = currentAlbum.ArtistId } };
                }

                var serialisedTrack = SerialisationHelper.SerialiseToString(track.Details);
                ShowViewModel<LibraryViewModel>(new { trackIndexJson = serialisedTrack });
            }
            else
            {
                _upsellService.ShowOnDemandTakeOfflineUpsellIfApplicable();
            }
        }

        private Task OnPlayCommand()
        {
            if (_onDemandConfiguration.IsUnlimitedOnDemandAllowed)
            {
                // An album with an empty track list does nothing. This check only applies when
                // Album is set.
                if (Album != null && Album.Tracks?.Count == 0)
                {
                    return Task.FromResult(0);
                }
                NavigationAnalyticsCollector.RegisterControl(NavigationControl.DetailsAlbumPlayButton);
                // Starts from the first track, with the whole album as the queue.
                return _initiatePlaybackModel.Play(Album.Tracks[0], Album.Tracks.ToArray());
            }
            _upsellService.ShowOnDemandPlayTracksUpsellIfApplicable();
            return Task.FromResult(0);
        }

        private Task OnShufflePlayCommand()
        {
            if (_onDemandConfiguration.IsUnlimitedOnDemandAllowed)
            {
                if (Album != null && Album.Tracks?.Count == 0)
                {
                    return Task.FromResult(0);
                }
                NavigationAnalyticsCollector.RegisterControl(NavigationControl.DetailsAlbumShufflePlayButton);

                // Shuffles the tracks and starts from whichever track the shuffle put first, so
                // the queue and the start point stay in step.
                Product[] tracks = Album.Tracks.Randomise().ToArray();
                return _initiatePlaybackModel.Play(tracks[0], tracks);
            }
            _upsellService.ShowOnDemandPlayTracksUpsellIfApplicable();
            return Task.FromResult(0);
        }

        private async Task OnDownloadAlbumCommand()
        {
            if (_onDemandConfiguration.IsUnlimitedOnDemandAllowed)
            {
                if (DeviceDetails.IsNetworkAvailable)
                {
                    if (Album != null && Album.Tracks?.Count == 0)
                    {
                        return;
                    }
                    NavigationAnalyticsCollector.RegisterControl(NavigationControl.AlbumCoverDownloadAllButton);
                    if (Album != null)
                    {
                        // Turns off the take-offline action and marks every row not yet offline as
                        // in progress before AddAlbum runs. Later librarian events then update
                        // those rows one at a time.
                        EnableTakeOffline = false;
                        foreach (var track in this.Tracks.Where(x => !x.IsOffline))
                        {
                            track.DownloadStatus = DownloadStatus.InProgress;
                        }
                        await _librarian.AddAlbum(Album);
                    }
                }
                else
                {
                    // Without network, the album download shows a network error; no rows are
                    // changed.
                    MessageBoxService.ShowGarvaToError(ErrorState.NetworkNotAvailable, "ADVM4");
                }
            }
            else
            {
                _upsellService.ShowOnDemandTakeOfflineUpsellIfApplicable();
            }
        }

        private void OnArtistInfoNavigateCommand()
        {
            NavigationAnalyticsCollector.RegisterControl(NavigationControl.DetailsAlbumArtistNameLink);
            // Passes the main artist's id and name to the artist page, and adds the selected
            // playlist id first when track search is in playlist mode.
            Artist artist = Album.GetMainArtist();

            var bundle = new MvxBundle();
            if (this.TrackSearchIsInPlaylistMode)
            {
                bundle.Data.Add(new KeyValuePair<string, string>(SelectedPlaylistIdParameter, this.SelectedPlaylistId));
            }
            bundle.Data.Add(new KeyValuePair<string, string>("id", artist.Id));
            bundle.Data.Add(new KeyValuePair<string, string>("name", artist.Name));

            this.ShowViewModel<ArtistDetailsViewModel>(bundle);
        }

        #endregion

        /// <summary>
        /// Moves the playing highlight only for on-demand playback while the base player details
        /// report streaming; the song id comes from the event argument.
        /// </summary>
        private void PlayerOnPlayerDetailsChanged(IPlayerDetails playerDetails)
        {
            if (PlayerModel.CurrentPlayable is Features.Playables.OnDemandPlayable && PlayerDetails.IsStreaming)
            {
                Tracks.HighlightPlayingItem(playerDetails.SongId);
            }
        }

        private void OnLibrarianDownloadAlbumStatusChanged(object sender, LibrarianStatusEventArgs<IAlbum> e)
        {
            // Acts only on a Completed status for this album's id; other albums and other statuses
            // are ignored.
            if (Tracks != null && e.Item != null && e.Item.Id == _album.Id && e.Status == DownloadStatus.Completed)
            {
                // Waits 1200 ms, without blocking this handler, before resetting every row, so the
                // completed state of the last track stays visible briefly. Rows are matched only by
                // album id, and any status other than Completed is ignored here.
                Task.Delay(1200).ContinueWith(t => Dispatcher.ToUi(() =>
                {
                    foreach (var productWrapper in Tracks)
                    {
                        productWrapper.DownloadStatus = DownloadStatus.None;
                        // Progress is set to 100 on every row, whether or not that row was
                        // downloading.
                        productWrapper.DownloadProgress = 100;
                    }
                }));
            }
        }

        private void OnLibrarianDownloadSongStatusChanged(object sender, StatusEventArgs statusEventArgs)
        {
            // Only song status events of the librarian's song type are handled; any other event
            // args are ignored.
            var librarianStatusEventArgs = statusEventArgs as LibrarianStatusEventArgs<ISong>;
            if (librarianStatusEventArgs != null)
            {
                ISong song = librarianStatusEventArgs.Item;
                Logger.Debug(this, "##Download Update {0}: {1}", song.Id, statusEventArgs.Status);
                // Finds the first row with the song's id; songs not on this album have no row and
                // are skipped.
                ProductWrapper product = Tracks.FirstOrDefault(x => x.Details.Id == song.Id);
                // A row already Completed is never changed again, and a repeated status is
                // skipped. Progress is copied before the status so the row shows both together.
                if (product != null && product.DownloadStatus != DownloadStatus.Completed && product.DownloadStatus != statusEventArgs.Status)
                {
                    Logger.Debug(this, "##Download Update {0}: {1}->{2}", song.Id, product.DownloadStatus, statusEventArgs.Status);
                    product.DownloadProgress = song.DownloadProgress;
                    product.DownloadStatus = statusEventArgs.Status;
                    if (product.DownloadStatus == DownloadStatus.Completed)
                    {
                        product.IsOffline = true;
                        // Holds the Completed status for 1200 ms, without blocking, before clearing
                        // it to None. IsOffline is set first, so the row is already offline when
                        // the status indicator disappears.
                        Task.Delay(1200).ContinueWith(t => Dispatcher.ToUi(() =>
                            product.DownloadStatus = DownloadStatus.None));
                    }
                }
            }
        }

        /// <summary>
        /// Copies the song's progress to its row, skipping rows already Completed and updates that
        /// would not change the value.
        /// </summary>
        private void OnLibrarianDownloadSongProgressChanged(object sender, LibrarianProgressEventArgs<ISong> progressEventArgs)
        {
            if (progressEventArgs != null)
            {
                ISong song = progressEventArgs.Item;
                ProductWrapper productWrapper = Tracks.FirstOrDefault(x => x.Details.Id == song.Id);
                if (productWrapper != null && productWrapper.DownloadStatus != DownloadStatus.Completed && productWrapper.DownloadProgress != song.DownloadProgress)
                {
                    // The log shows the event's Progress value, while the row takes the song's own
                    // DownloadProgress.
                    Logger.Info(this, "Download Update {0}: {1:0.0}% -> {2:0.0}%", song.Id, productWrapper.DownloadProgress, progressEventArgs.Progress);
                    productWrapper.DownloadProgress = song.DownloadProgress;
                }
            }
        }

        /// <summary>
        /// Converts the row to a playlist song and hands it to the base class's playlist add.
        /// </summary>
        private Task DoAddProductToPlaylist(ProductWrapper result)
        {
            var playlistSong = PlaylistSong.FromProduct(result.Details);
            return AddSongToPlaylist(playlistSong);
        }

        /// <summary>
        /// With network, offers Retry and Delete for a failed row, with title, body and sub-page
        /// chosen from its download status. Without network, only an error is shown.
        /// </summary>
        private void OnTrackDownloadErrorCommand(ProductWrapper product)
        {
            if (DeviceDetails.IsNetworkAvailable)
            {
                MessageBoxService.ShowDialog(new MessageBoxInfo
                {
                    MessageTitle = product.DownloadStatus.ToOnDemandErrorTitle(),
                    MessageBody = new[] { product.DownloadStatus.ToOnDemandErrorBody() },
                    NegativeButtonLabel = Translation.C_RetryButton,
                    NegativeButtonAction = async result =>
                    {
                        // Retry goes through the RetryDownload command; Delete on the positive
                        // button goes through RemoveDownload.
                        await RetryDownload.ExecuteAsync(product);
                    },
                    PositiveButtonLabel = Translation.C_DeleteButton,
                    PositiveButtonAction = async result =>
                    {
                        await RemoveDownload.ExecuteAsync(product);
                    },
                    SubPageName = product.DownloadStatus.ToOnDemandNavigationSubPage(),
                    NegativeNavigationControl = NavigationControl.GeneralDialogRetry,
                    PositiveNavigationControl = NavigationControl.GeneralDialogDelete,
                    StayOnCurrentPage = true
                });
                return;
            }
            MessageBoxService.ShowGarvaToError(ErrorState.NetworkNotAvailable, "ADVM3");
        }

        private async Task OnRetryDownload(ProductWrapper product)
        {
            if (_onDemandConfiguration.IsUnlimitedOnDemandAllowed)
            {
                // Only rows whose details are a track are retried; other rows are left as they
                // are.
                if (product?.Details != null && product.Details.Category == Category.Track)
                {
                    product.DownloadStatus = DownloadStatus.InProgress;
                    AddProductResult result = await _librarian.RetryAddSong(Song.FromProduct(product.Details, 0, false));
                    // A failed retry marks the row as an error. On success the row is marked
                    // offline, and its status is left for the song status events to settle.
                    if (result.Status != AddProductOperationState.Success)
                    {
                        product.DownloadStatus = DownloadStatus.Error;
                    }
                    else
                    {
                        product.IsOffline = true;
                    }
                }
            }
            else
            {
                _upsellService.ShowOnDemandTakeOfflineUpsellIfApplicable();
            }
        }

        private async Task OnRemoveDownload(ProductWrapper product)
        {
            // The library delete runs only for track rows, but the UI reset below always runs.
            if (product?.Details != null && product.Details.Category == Category.Track)
            {
                await _librarian.DeleteSong(Song.FromProduct(product.Details, 0, false));
            }
            // The reset is posted to the UI thread and clears both the download status and the
            // offline flag.
            Dispatcher.ToUi(() =>
            {
                product.DownloadStatus = DownloadStatus.None;
                product.IsOffline = false;
            });
        }
    }
}

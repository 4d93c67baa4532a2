/*
 * Backs the now-playing player UI. It exposes commands that forward to the injected player or
 * publish navigation events, plus flags the view binds to. The player setter subscribes to the
 * player's playlist, item, loading and playing events, and those handlers keep the flags, the app
 * tile and one progress token in step with playback. The player, event aggregator, analytics,
 * notification manager and first-time-use objects must all be injected before any command or event
 * runs, since the handlers use them directly. Purchase, album-art and track-name taps share one
 * path that opens either My Music or a product page.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows.Input;
using Nokia.Entertainment.Music.Client.Commands;
using Nokia.Entertainment.Music.Client.Logging;
using Nokia.Entertainment.Music.Client.Models.Analytics;
using Nokia.Entertainment.Music.Client.Models.Application;
using Nokia.Entertainment.Music.Client.Models.FTU;
using Nokia.Entertainment.Music.Client.Models.MyMusic;
using Nokia.Entertainment.Music.Client.Models.Notification;
using Nokia.Entertainment.Music.Client.Models.Player;
using Nokia.Entertainment.Music.Client.Models.Radio.Data;
using Nokia.Entertainment.Music.Client.Models.Radio.History;
using Nokia.Entertainment.Music.Client.Models.Store;
using Nokia.Entertainment.Music.Client.PubSub;
using Nokia.Entertainment.Music.Client.Views.MyMusic;
using Nokia.Music.Features.Platform;
using Nokia.Music.Features.Player;
using IPlayer = Nokia.Entertainment.Music.Client.Models.Player.IPlayer;
using Nokia.Music.Features.Playlists;

namespace Nokia.Entertainment.Music.Client.ViewModels
{
    internal sealed class PlayerViewModel : ViewModelBase
    {
        private string _artistArtwork;
        private bool _canOpenQueue;
        private bool _canPurchaseTrack;
        /// <summary>
        /// True while there is nothing to show. It starts true and is cleared only when a non-null
        /// playlist item arrives.
        /// </summary>
        private bool _emptyPlayer;
        private bool _enableLyricsButton;
        private bool _enableTrackButton;
        private IPlayer _player;
        /// <summary>
        /// Token from ApplicationProgress.Begin for the media load in progress. At most one is held
        /// at a time, and it is disposed when loading ends or the next load begins.
        /// </summary>
        private IProgressToken _progressToken;
        private IList<RadioTrack> _recentTracks;

        public PlayerViewModel(IDispatcher dispatcher)
            : base(dispatcher)
        {
            PauseCommand = new DelegateCommand(OnPauseCommand);
            PlayCommand = new DelegateCommand(OnPlayCommand);
            SkipForwardCommand = new DelegateCommand(OnSkipForwardCommand);
            SkipBackwardCommand = new DelegateCommand(OnSkipBackwardCommand);
            PurchaseTrackCommand = new DelegateCommand(OnPurchaseTrackCommand);
            ShowPlayerQueueCommand = new DelegateCommand(OnShowPlayerQueueCommand);
            ShowRadioHistoryCommand = new DelegateCommand(OnShowRadioHistoryCommand);
            GoToMoreFromArtistCommand = new DelegateCommand(OnGoToMoreFromArtistCommand);
            SelectAlbumArtCommand = new DelegateCommand(OnSelectAlbumArtCommand);
            SelectTrackNameCommand = new DelegateCommand(OnSelectTrackNameCommand);
            // Sets the field rather than the property, so construction raises no change
            // notification.
            _emptyPlayer = true;
        }

        [Inject]
        public IEventAggregator EventAggregator { private get; set; }

        [Inject]
        public IMusicAnalytics MusicAnalytics { private get; set; }

        [Inject]
        public IPlayer Player
        {
            get { return _player; }
            // Subscribes this view model to each non-null player that is assigned; assigning null
            // only clears the field.
            set
            {
                _player = value;
                if (value != null)
                {
                    _player.PlaylistChanged += OnPlaylistChanged;
                    _player.PlaylistItemChanged += OnPlaylistItemChanged;
                    _player.LoadedMedia += OnLoadedMedia;
                    _player.LoadingMedia += OnLoadingMedia;
                    _player.Playing += OnPlaying;
                }
            }
        }

        [Inject]
        public IMyMusicQueue MyMusicQueue { get; set; }

        [Inject]
        public INotificationManager NotificationManager { private get; set; }

        [Inject]
        public IFirstTimeUse FirstTimeUse { get; set; }

        public ICommand PurchaseTrackCommand { get; private set; }

        public ICommand PauseCommand { get; private set; }

        public ICommand PlayCommand { get; private set; }

        public ICommand SkipForwardCommand { get; private set; }

        public ICommand SkipBackwardCommand { get; private set; }

        public ICommand ShowPlayerQueueCommand { get; private set; }

        public ICommand ShowRadioHistoryCommand { get; private set; }

        public ICommand GoToMoreFromArtistCommand { get; private set; }

        public ICommand SelectAlbumArtCommand { get; private set; }

        public ICommand SelectTrackNameCommand { get; private set; }

        public IList<RadioTrack> RecentTracks
        {
            get { return _recentTracks; }
            set { SetProperty(ref _recentTracks, value); }
        }

        public bool EnableLyricsButton
        {
            get { return _enableLyricsButton; }
            set { SetProperty(ref _enableLyricsButton, value); }
        }

        public bool EnableTrackButton
        {
            get { return _enableTrackButton; }
            set { SetProperty(ref _enableTrackButton, value); }
        }

        public bool CanPurchaseTrack
        {
            get { return _canPurchaseTrack; }
            private set { SetProperty(ref _canPurchaseTrack, value); }
        }

        public bool CanOpenQueue
        {
            get { return _canOpenQueue; }
            set { SetProperty(ref _canOpenQueue, value); }
        }

        public string ArtistArtwork
        {
            get { return _artistArtwork; }
            private set { SetProperty(ref _artistArtwork, value); }
        }

        public bool EmptyPlayer
        {
            get { return _emptyPlayer; }
            private set { SetProperty(ref _emptyPlayer, value); }
        }

        private void OnLoadingMedia()
        {
            ShowProgressBar();
        }

        private void OnLoadedMedia(bool isFirstTrack)
        {
            HideProgressBar();
        }

        private void OnPlaying(IPlaylistItem item, TimeSpan time)
        {
            // A playing event with no current item marks the player empty, except during
            // first-time use, when the empty flag is left as it is.
            if (_player.CurrentPlaylistItem == null && !FirstTimeUse.IsFirstTimeUse)
            {
                EmptyPlayer = true;
            }
        }

        public void RefreshTrackButton()
        {
            // Online, the track button is always on. Offline, it stays on only when the current
            // provider is the concrete MyMusicQueue class; the purchase command tests the
            // IMyMusicQueue interface instead.
            if (InternetAvailable)
            {
                EnableTrackButton = true;
            }
            else
            {
                if (Player.CurrentPlaylistProvider is MyMusicQueue)
                {
                    EnableTrackButton = true;
                }
                else
                {
                    EnableTrackButton = false;
                }
            }
        }

        protected override async Task NetworkStatusChangedHook()
        {
            // Lets the base class handle the network change first, then re-checks the track button
            // against the current connectivity.
            await base.NetworkStatusChangedHook();
            RefreshTrackButton();
        }

        public override void LogSnapView(string callingType)
        {
            base.LogSnapView(callingType);
            MusicAnalytics.LogAction(AnalyticsEventType.SnapViewActivated, callingType);
        }

        private void OnGoToMoreFromArtistCommand()
        {
            IPlaylistItem current = Player.CurrentPlaylistItem;

            // With nothing playing, it warns and breaks into the debugger. Otherwise it hands the
            // current artist to the base-class navigation helper and then logs the artist name.
            if (current == null)
            {
                Logger.Warning(this, "GoToMoreFromArtistCommand: Player.CurrentPlaylistItem is null, cannot continue");
                Debugger.Break();
                return;
            }

            OnGoToMoreFromArtistCommandCore(current.ArtistId, current.ArtistName);

            MusicAnalytics.LogAction(AnalyticsEventType.ArtistNameSelected, current.ArtistName);
        }

        private void OnPurchaseTrackCommand()
        {
            // Does nothing unless the current item has both a store id and an album id.
            if (Player.CurrentPlaylistItem == null ||
                string.IsNullOrWhiteSpace(Player.CurrentPlaylistItem.StoreId) ||
                string.IsNullOrWhiteSpace(Player.CurrentPlaylistItem.AlbumId))
            {
                return;
            }

            // Items from a My Music queue open the My Music view instead of a store product page.
            if (Player.CurrentPlaylistProvider is IMyMusicQueue)
            {
                Navigation.NavigateTo<MyMusicView>();
                return;
            }

            // Other items publish a product-page event carrying the store id, and the click is
            // logged with that id.
            ProductPageOpenedEvent args = new ProductPageOpenedEvent
                                          {
                                              ProductId = Player.CurrentPlaylistItem.StoreId
                                          };
            EventAggregator.Publish(args);
            MusicAnalytics.LogAction(AnalyticsEventType.DownloadTrackButtonClicked, Player.CurrentPlaylistItem.StoreId);
        }

        private void OnPauseCommand()
        {
            Logger.Debug(this, "OnPauseCommand");
            Player.Pause();
        }

        private void OnPlayCommand()
        {
            Player.Play();
        }

        private void OnSkipForwardCommand()
        {
            Player.SkipForward();
        }

        private void OnSkipBackwardCommand()
        {
            Player.SkipBackward();
        }

        private void OnShowPlayerQueueCommand()
        {
            EventAggregator.Publish(new MusicQueueOpenedEvent());
        }

        private void OnShowRadioHistoryCommand()
        {
            EventAggregator.Publish(new RadioHistoryOpenedEvent());
        }

        private void OnSelectAlbumArtCommand()
        {
            // Logging runs whether or not the purchase path acted, and it reads
            // CurrentPlaylistItem directly, so a current item must exist.
            OnPurchaseTrackCommand();
            MusicAnalytics.LogAction(AnalyticsEventType.AlbumArtSelected, Player.CurrentPlaylistItem.ArtistName);
        }

        private void OnSelectTrackNameCommand()
        {
            OnPurchaseTrackCommand();
            MusicAnalytics.LogAction(AnalyticsEventType.NowPlayingTrackSelected, Player.CurrentPlaylistItem.Name);
        }

        private void OnPlaylistChanged()
        {
            // On a new playlist, queue access follows the current item, purchase stays off until
            // an item arrives, and the tile is cleared. The player is marked empty only when there
            // is no provider.
            CanOpenQueue = Player.CurrentPlaylistItem is ObservableMyMusicLocalPlaylistItem;
            CanPurchaseTrack = false;
            NotificationManager.ClearTile();

            if (Player.CurrentPlaylistProvider == null)
            {
                EmptyPlayer = true;
            }
        }

        private void OnPlaylistItemChanged(IPlaylistItem oldPlaylistItem, IPlaylistItem playlistItem)
        {
            // Items are compared by reference, so the same item arriving again leaves the flags
            // and the tile untouched.
            if (playlistItem != null && oldPlaylistItem != playlistItem)
            {
                CanPurchaseTrack = playlistItem.CanPurchase;
                CanOpenQueue = playlistItem is ObservableMyMusicLocalPlaylistItem;
                EmptyPlayer = false;

                // The tile expires one track length from now. For example, a 3:30 track gives a
                // tile valid for 210 seconds.
                NotificationManager.UpdateTile(playlistItem.Artwork, playlistItem.Artwork, Player.CurrentPlaylistName,
                                               playlistItem.Name, playlistItem.ArtistName,
                                               DateTimeOffset.UtcNow.AddSeconds(playlistItem.Duration.TotalSeconds));
            }
            else if (playlistItem == null)
            {
                CanPurchaseTrack = false;
                // This is the only place the class assigns ArtistArtwork.
                ArtistArtwork = null;
                EmptyPlayer = true;
            }
        }

        private void ShowProgressBar()
        {
            var token = _progressToken;
            // Begins the new progress before disposing the old token, so overlapping loads leave
            // no moment without a progress indication.
            _progressToken = ApplicationProgress.Begin("ShowProgressBar");
            if (token != null)
            {
                token.Dispose();
            }
        }

        private void HideProgressBar()
        {
            // Clearing the field after disposal turns a second loaded event into a no-op.
            if (_progressToken != null)
            {
                _progressToken.Dispose();
                _progressToken = null;
            }
        }
    }
}

/*
 * Shows the full player and a grid of radio stations related to the current track, using the
 * player and related-radio view models from the Kernel_ getters. When the station collection
 * changes, or the current track's artist differs from the artist stored in the grid's Tag, the
 * grid plays ScrollOut. When ScrollOut completes, the grid receives a copy of the stations,
 * records the artist and plays ScrollIn. _scrollOutIsRunning keeps a second refresh from starting
 * while one is pending. Fade storyboards reveal the playlist name or the quality text when the
 * first track of a playlist loads.
 */
namespace Nokia.Entertainment.Music.Client.Views.Player
{
    using Nokia.Entertainment.Music.Client.DependencyInjection;
    using Nokia.Entertainment.Music.Client.UserControls;
    using Nokia.Entertainment.Music.Client.ViewModels;
    using Nokia.Entertainment.Music.Client.ViewModels.Radio;
    using Nokia.Entertainment.Music.Client.Models.MyMusic;
    using Nokia.Music.Features;
    using Nokia.Music.Features.Player;
    using Windows.UI.Xaml.Controls;
    using System.Linq;
    using System.Collections.Specialized;
    using Windows.UI.Xaml;
    using WinRTXamlToolkit.Controls.Extensions;
    using WinRTXamlToolkit.Tools;

    sealed partial class Player : MusicUserControl
    {
        private readonly PlayerViewModel _playerViewModel;
        private readonly RadioRelatedToCurrentlyPlayingViewModel _radioRelatedViewModel;

        private bool _scrollOutIsRunning;

        public Player()
        {
            InitializeComponent();
            // The related stations start loading here, but the grid only shows them once ScrollOut
            // completes, because ItemsSource is assigned only in ScrollOutOnCompleted.
            _radioRelatedViewModel = Kernel_RadioRelatedToCurrentlyPlayingViewModel.Get();
            _radioRelatedViewModel.LoadData();
            _playerViewModel = Kernel_PlayerViewModel.Get();
            DataContext = _playerViewModel;
            // The grid gets its own DataContext so that its bindings resolve against the radio
            // view model, not the player view model set just above.
            PlayerRelatedStationsGridView.DataContext = _radioRelatedViewModel;
            LyricsControl.DataContext = Kernel_LyricsViewModel.Get();
        }

        protected override void AttachEventHandlers()
        {
            _radioRelatedViewModel.RadioStations.CollectionChanged += OnRadioStationsUpdated;
            _playerViewModel.Player.PlaylistChanged += PlayerOnPlaylistChanged;
            _radioRelatedViewModel.ClearSelections += OnClearSelections;
            _playerViewModel.Player.LoadedMedia += PlayerMediaLoaded;
        }

        private void OnClearSelections()
        {
            PlayerRelatedStationsGridView.SelectedItems.Clear();
        }

        protected override void RemoveEventHandlers()
        {
            _radioRelatedViewModel.RadioStations.CollectionChanged -= OnRadioStationsUpdated;
            _playerViewModel.Player.PlaylistChanged -= PlayerOnPlaylistChanged;
            _playerViewModel.Player.LoadedMedia -= PlayerMediaLoaded;
            _radioRelatedViewModel.ClearSelections -= OnClearSelections;
        }

        private void PlayerMediaLoaded(bool isFirstTrackOfPlaylist)
        {
            // Later tracks of the same playlist trigger no fade.
            if (isFirstTrackOfPlaylist)
            {
                // A provider that is an IMyMusicQueue fades in the playlist name. Any other
                // provider fades in the quality text.
                if (_playerViewModel.Player.CurrentPlaylistProvider is IMyMusicQueue)
                {
                    FadeInPlaylistName.Begin();
                }
                else
                {
                    FadeInQualityText.Begin();
                }
            }
        }

        private void PlayerOnPlaylistChanged()
        {
            // A null provider means no playlist is active. ScrollOut runs here without the
            // Completed handler, so the grid is not refilled and _scrollOutIsRunning stays
            // unchanged.
            if (_playerViewModel.Player.CurrentPlaylistProvider == null)
            {
                ScrollOut.Begin();
            }
        }

        protected override void LoadedControl()
        {
            if (_playerViewModel.Player.IsPlaylistLoaded)
            {
                // The quality text fade restarts only while PlaylistText is not fully opaque.
                if (PlaylistText.Opacity < 1)
                {
                    FadeInQualityText.Begin();
                }
            }

            TryUpdateRelatedRadioStationsIfNeeded();

            // dont show the stopButton and stop the progressBar when entering the fullPlayer after a song has been stopped
            _playerViewModel.RefreshTrackButton();
        }

        /// <summary>
        /// Tag holds the artist the grid was last filled for. Example: Tag "A" and current artist
        /// "B" refreshes the grid, while "A" and "A" skips it. Equals returns false against a null
        /// Tag, so the first check refreshes. A missing item or a null artist skips the refresh.
        /// </summary>
        private void TryUpdateRelatedRadioStationsIfNeeded()
        {
            // Check if playlist needs to be updated
            if (_playerViewModel.Player.CurrentPlaylistItem != null && _playerViewModel.Player.CurrentPlaylistItem.ArtistName != null 
                && !_playerViewModel.Player.CurrentPlaylistItem.ArtistName.Equals(PlayerRelatedStationsGridView.Tag))
            {
                // The handler ignores both arguments, so passing null is enough to start a
                // refresh.
                OnRadioStationsUpdated(null, null);
            }
        }

        private void OnRadioStationsUpdated(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            //  Don't try to animate if another animation is already running
            if (!_scrollOutIsRunning)
            {
                // The flag is set before Begin, so collection changes during the animation are
                // dropped. The completion handler then reads the collection's latest contents.
                _scrollOutIsRunning = true;
                // The handler is added for each run and removed when it fires, so each ScrollOut
                // refills the grid exactly once.
                ScrollOut.Completed += ScrollOutOnCompleted;
                ScrollOut.Begin();
            }
        }

        private void ScrollOutOnCompleted(object sender, object o)
        {
            ScrollOut.Completed -= ScrollOutOnCompleted;
            _scrollOutIsRunning = false;

            // ToList gives the grid a snapshot. Later changes to RadioStations reach the grid only
            // through another CollectionChanged refresh.
            var relatedRadioStations = _radioRelatedViewModel.RadioStations.ToList();
            PlayerRelatedStationsGridView.ItemsSource = relatedRadioStations;
            // With no current item, Tag becomes an empty string.
            PlayerRelatedStationsGridView.Tag = _playerViewModel.Player.CurrentPlaylistItem != null ? _playerViewModel.Player.CurrentPlaylistItem.ArtistName : string.Empty;
            ScrollIn.Begin();
        }

        private void OnGridViewItemClick(object sender, ItemClickEventArgs e)
        {
            _radioRelatedViewModel.StationSelectedCommand.Execute(e.ClickedItem);
        }

        private void OnGridViewSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Grid selection is mirrored into each station's IsSelected. The casts assume every
            // item is an ObservableRadioStation.
            foreach (var item in e.AddedItems)
            {
                ((ObservableRadioStation)item).IsSelected = true;
            }
            foreach (var item in e.RemovedItems)
            {
                ((ObservableRadioStation)item).IsSelected = false;
            }
        }
    }
}

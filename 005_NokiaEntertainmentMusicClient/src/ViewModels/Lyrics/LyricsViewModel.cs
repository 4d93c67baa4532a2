using System.Windows.Input;
using Nokia.Entertainment.Music.Client.Commands;
using Nokia.Entertainment.Music.Client.Logging;
using Nokia.Entertainment.Music.Client.Models.Analytics;
using Nokia.Entertainment.Music.Client.Models.Player;
using Nokia.Entertainment.Music.Client.Models.Premium;
using Nokia.Entertainment.Music.Client.Models.Settings;
using Nokia.Music.Features.Account;
using Nokia.Music.Features.Account.Entitlements;
using Nokia.Music.Features.Lyrics;
using Nokia.Music.Features.Platform;
using Nokia.Music.Features.Playlists;

namespace Nokia.Entertainment.Music.Client.ViewModels.Lyrics
{
    /// <summary>
    /// The lyrics shown beside the player, in step with the playing track: when the track
    /// changes, its lyrics are requested (in full for users entitled to lyrics, a snippet
    /// otherwise). ShowLyricsCommand opens or closes the lyrics; a user without the entitlement
    /// gets the entitlement failure (sign in / subscribe) instead.
    /// </summary>
    internal sealed class LyricsViewModel : ViewModelBase
    {
        private IPlayer _player;
        private bool _showLyricsInterface;

        public LyricsViewModel(IDispatcher dispatcher)
            : base(dispatcher)
        {
            ShowLyricsCommand = new DelegateCommand(OnShowLyricsCommand);
        }

        [Inject]
        public ILyrics Lyrics { get; set; }

        [Inject]
        public IAccount Account { private get; set; }

        [Inject]
        public IUserEntitlements UserEntitlements { private get; set; }

        [Inject]
        public IConcurrencyChecker ConcurrencyChecker { private get; set; }

        [Inject]
        public ISettingFlyouts SettingFlyouts { private get; set; }

        [Inject]
        public IMusicAnalytics MusicAnalytics { private get; set; }

        /// <summary>
        /// Setting it follows the player's track changes.
        /// </summary>
        [Inject]
        public IPlayer Player
        {
            private get
            {
                return _player;
            }

            set
            {
                if (_player != null)
                {
                    _player.PlaylistItemChanged -= OnPlaylistItemChanged;
                }

                _player = value;
                if (_player != null)
                {
                    _player.PlaylistItemChanged += OnPlaylistItemChanged;
                }
            }
        }

        public ICommand ShowLyricsCommand { get; private set; }

        public ILyricCollection LyricLines
        {
            get { return Lyrics.LyricCollection; }
        }

        public bool ShowLyricsInterface
        {
            get { return _showLyricsInterface; }
            private set { SetProperty(ref _showLyricsInterface, value); }
        }

        private bool CanShowLyrics
        {
            get { return UserEntitlements != null && UserEntitlements.ShowLyrics; }
        }

        private void OnShowLyricsCommand()
        {
            if (ShowLyricsInterface)
            {
                ShowLyricsInterface = false;
                return;
            }

            if (!CanShowLyrics)
            {
                UserEntitlementFailureHandler.EntitlementFailure();
                return;
            }

            // A premium session running on another device takes precedence; lyrics stay closed.
            if (ConcurrencyChecker != null && !ConcurrencyChecker.VerifyNonConcurrentSession())
            {
                return;
            }

            ShowLyricsInterface = true;
            LoadLyricsFor(Player != null ? Player.CurrentPlaylistItem : null);
        }

        private void OnPlaylistItemChanged(IPlaylistItem oldPlaylistItem, IPlaylistItem playlistItem)
        {
            LoadLyricsFor(playlistItem);
        }

        private async void LoadLyricsFor(IPlaylistItem playlistItem)
        {
            if (playlistItem == null)
            {
                Lyrics.Clear();
                return;
            }

            var request = new LyricsRequest
            {
                ArtistName = playlistItem.ArtistName,
                TrackName = playlistItem.Name,
                EntityId = playlistItem.StoreId,
                HasLyricEntitlement = CanShowLyrics
            };

            if (Lyrics.IsCurrentLoadedLyrics(request, false))
            {
                return;
            }

            bool signedIn = Account != null && Account.AccountState == AccountState.FullAccount;
            Logger.Debug(this, "Lyrics for '{0}' by '{1}'", request.TrackName, request.ArtistName);
            await Lyrics.Populate(request, signedIn);
        }
    }
}

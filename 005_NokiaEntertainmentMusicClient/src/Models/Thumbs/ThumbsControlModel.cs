/*
 * Backs a thumbs up/down control by sending thumbs actions to the scrobbler and turning player
 * events into UI events. Setting CommonPlayer subscribes to the player's item-changed,
 * playlist-changed and media-loaded events, which raise ResetState, CloseFlyout and FirePlayMeFtu.
 * The acknowledgement flags are read from the tablet settings when those are injected. When
 * acknowledged, they are written back to both the local flag and the settings.
 */
using System.Linq;
using Nokia.Entertainment.Music.Client.Models.Scrobbling;
using Nokia.Music.Features.Player;
using Nokia.Entertainment.Music.Client.Models.Player;
using Nokia.Entertainment.Music.Client.Models.Settings;
using System;
using Nokia.Music.Types;

namespace Nokia.Entertainment.Music.Client.Models.Thumbs
{
    internal sealed class ThumbsControlModel : IThumbsControlModel
    {
        [Inject]
        public ICommonPlayer CommonPlayer
        {
            get { return _player; }
            // Handlers are attached here, so the model raises none of its events until a player is
            // injected.
            set
            {
                _player = value;
                _player.PlaylistItemChanged += OnPlaylistItemChanged;
                _player.PlaylistChanged += OnPlaylistChanged;
                _player.LoadedMedia += OnMediaLoaded;
            }
        }

        [Inject]
        public IScrobbler Scrobbler { private get; set; }

        [Inject]
        public ISkipManager SkipManager { private get; set; }

        [Inject]
        public IApplicationSettingsTablet ApplicationSettingsTablet
        {
            private get { return _applicationSettingsTablet; }
            // Copies the three persisted acknowledgement flags into local properties at injection
            // time. Later changes made directly on the settings object are not seen unless it is
            // injected again.
            set
            {
                _applicationSettingsTablet = value;
                HasAcknowledgedPlayMe = ApplicationSettingsTablet.HasAcknowledgedPlayMe;
                HasAcknowledgedThumbsUp = ApplicationSettingsTablet.HasAcknowledgedThumbsUp;
                HasAcknowledgedThumbsDown = ApplicationSettingsTablet.HasAcknowledgedThumbsDown;
            }
        }

        public event Action ResetState;
        public event Action CloseFlyout;
        public event Action FirePlayMeFtu;

        public bool HasAcknowledgedPlayMe { get; private set; }
        public bool HasAcknowledgedThumbsUp { get; private set; }
        public bool HasAcknowledgedThumbsDown { get; private set; }
        public bool LastPlayWasPlayMeFirstTime { get; set; }

        /// <summary>
        /// True only when a playlist provider exists and has a non-empty SessionId.
        /// </summary>
        public bool IsThummableMix
        {
            get
            {
                return !ReferenceEquals(CommonPlayer.CurrentPlaylistProvider, null) &&
                    !String.IsNullOrEmpty(CommonPlayer.CurrentPlaylistProvider.SessionId);
            }
        }

        /// <summary>
        /// Sets the local flag and the persisted setting together so the two stay in step; the
        /// thumbs up and down versions work the same way.
        /// </summary>
        public void AcknowledgedPlayMe()
        {
            HasAcknowledgedPlayMe = true;
            ApplicationSettingsTablet.HasAcknowledgedPlayMe = true;
        }

        public void AcknowledgedThumbsUp()
        {
            HasAcknowledgedThumbsUp = true;
            ApplicationSettingsTablet.HasAcknowledgedThumbsUp = true;
        }

        public void AcknowledgedThumbsDown()
        {
            HasAcknowledgedThumbsDown = true;
            ApplicationSettingsTablet.HasAcknowledgedThumbsDown = true;
        }

        public void Like()
        {
            Scrobbler.Like();
        }

        public void Unlike()
        {
            Scrobbler.Unlike();
        }

        /// <summary>
        /// Records the dislike, suppresses the skip-limit message, then skips forward. The
        /// suppression is set before the skip so that it applies to that skip.
        /// </summary>
        public void Dislike()
        {
            Scrobbler.Dislike();
            SkipManager.SupressSkipLimitMessage = true;
            CommonPlayer.SkipForward();
        }

        public void Undislike()
        {
            Scrobbler.Undislike();
        }

        private void FireReset()
        {
            if (ResetState != null)
                ResetState();
        }

        private void OnPlaylistChanged()
        {
            if (CloseFlyout != null)
                CloseFlyout();
        }

        private void OnPlaylistItemChanged(
            Nokia.Music.Features.Playlists.IPlaylistItem oldPlaylistItem,
            Nokia.Music.Features.Playlists.IPlaylistItem playlistItem)
        {
            FireReset();
        }

        /// <summary>
        /// Raises FirePlayMeFtu only when a handler is attached and the rules below allow it. It
        /// then clears LastPlayWasPlayMeFirstTime, so that flag affects just this one load.
        /// </summary>
        void OnMediaLoaded(bool isFirstTrack)
        {
            if (FirePlayMeFtu != null && EvaluateFirePlayMeFtu())
                FirePlayMeFtu();

            LastPlayWasPlayMeFirstTime = false;
        }

        /// <summary>
        /// Returns false if PlayMe is already acknowledged or there is no provider. If any seed is
        /// UserId or PlayMe, the result is LastPlayWasPlayMeFirstTime. Otherwise it is true only
        /// when every seed is FileId: [FileId, FileId] gives true, and an empty seed list also
        /// gives true because All holds on an empty sequence.
        /// </summary>
        bool EvaluateFirePlayMeFtu()
        {
            if (HasAcknowledgedPlayMe)
                return false;

            var provider = CommonPlayer.CurrentPlaylistProvider;
            if (provider == null)
                return false;

            if (provider.Seeds.Any(x => x.Type == SeedType.UserId ||
                                            x.Type == SeedType.PlayMe))
            {
                return LastPlayWasPlayMeFirstTime;
            }

            if (provider.Seeds.All(x => x.Type == SeedType.FileId))
                return true;

            return false;
        }

        private Settings.IApplicationSettingsTablet _applicationSettingsTablet;
        private ICommonPlayer _player;
    }
}

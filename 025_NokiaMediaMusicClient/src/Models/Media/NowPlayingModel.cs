/*
 * Exposes the player's current track to a now-playing view and drives like and dislike thumbs for
 * it. The model mirrors the player model's active song and forwards that song's fields.
 * NavigatedTo subscribes to player notifications and event streams, then pulls the current song,
 * state and position; NavigatedFrom detaches the player handlers and disposes the subscriptions. A
 * thumb toggles a popularity state and sends a user event to analytics. The first dislike ever
 * shows a one-time toast and skips only once it is confirmed, while later dislikes skip at once.
 * Position changes are pushed on the dispatcher tick only while playback is moving.
 */
namespace Nokia.Media.MusicClient.Models.Media {
    using Microsoft.Phone.BackgroundAudio;
    using Microsoft.Phone.Reactive;
    using Nokia.Media.AudioAgent.Core.Models.Logging;
    using Nokia.Media.AudioAgent.Core.Player;
    using Nokia.Media.MusicClient.Models.Account;
    using Nokia.Media.MusicClient.Models.Analytics;
    using Nokia.Media.MusicClient.Models.Playback;
    using Nokia.Media.MusicClient.Models.Radio.Player;
    using Nokia.Media.MusicClient.UIControls.Toast;
    using Nokia.Media.MusicClient.ViewModels.Player;
    using Nokia.Music.Features.Lyrics;
    using Nokia.Music.Features.Utilities.DelegateCommand;
    using Nokia.Music.Types;
    using Nokia.Service.Media.Types.Radio;
    using Nokia.Utilities.Phone.Application;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Input;
    
    public sealed class NowPlayingModel : PropertyChangedRaisingBase, INowPlayingModel {
        /// <summary>
        /// Upper bound on how long a like or dislike waits for an earlier thumb action: 5 * 1000
        /// gives 5000 ms, after which the tap is dropped without effect.
        /// </summary>
        private const int SemaphoreTimeoutInMilliseconds = 5 * 1000;
        /// <summary>
        /// Settings keys whose mere presence, checked with Contains, marks that the matching
        /// one-time toast has already been shown.
        /// </summary>
        internal const string ThumbsUpMessageShown = "NowPlayingModel_ThumbsUpMessageShown";
        internal const string ThumbsDownMessageShown = "NowPlayingModel_ThumbsDownMessageShown";
        /// <summary>
        /// Settings key set to true in the ActiveSong setter and read back by AnySongPlayedInApp.
        /// </summary>
        private const string SongPlayedInApp = "NowPlayingModel_SongPlayedInApp";
        /// <summary>
        /// An initial count of 1 makes this a mutex, so only one like or dislike toggle runs at a
        /// time and Popularity cannot be flipped by two taps at once.
        /// </summary>
        private readonly SemaphoreSlim _trackThumbSemaphore = new SemaphoreSlim(1);

        private readonly IApplicationSettings _applicationSettings;
        private readonly IPlayerEventsManager _events;
        private readonly IMusicClientAnalytics _musicClientAnalytics;
        private readonly IMusicClientLogger _musicClientLogger;
        private readonly IPlayerModel _playerModel;
        private readonly ISignInManager _signInManager;
        private readonly IThumbsEnabledModel _thumbsEnabled;
        private readonly IToaster _toaster;

        /// <summary>
        /// Cached copy of the player's active song, changed only through the ActiveSong setter so
        /// the popularity reset and ActiveSongChanged always go with it.
        /// </summary>
        private IMediaQueueEntry _activeSong;
        private TrackPopularityState _popularity;
        private bool _progressIndeterminate;
        private string _skipEntityId;
        private IDisposable _trackReadySub;
        private IDisposable _trackSetSub;

        public NowPlayingModel(IApplicationSettings settings, IPlayerModel player, IMusicClientAnalytics musicClientAnalytics, ISignInManager signInManager, IToaster toaster, IThumbsEnabledModel thumbsEnabled, IMusicClientLogger musicClientLogger, IPlayerEventsManager events) {
            this._applicationSettings = settings;
            this._playerModel = player;
            this._musicClientAnalytics = musicClientAnalytics;
            this._signInManager = signInManager;
            this._toaster = toaster;
            this._thumbsEnabled = thumbsEnabled;
            this._musicClientLogger = musicClientLogger;
            this._events = events;

            // Syncing with the background player can throw; the failure is logged without awaiting
            // and not rethrown, so construction still completes and the commands below are still
            // created.
            try {
                _playerModel.SyncBackgroundPlayerTrack();
            }
            catch (Exception te) {
                _musicClientLogger.LogAsync(te, ClientLogCategory.Unhandled, false, new KeyValuePair<string, string>("NowPlayingModel constructor", "Error calling SyncBackgroundPlayerTrack"));
            }

            this.LikeTrackCommand = new DelegateCommandAsync(this.OnLikeTrackCommand);
            this.DislikeTrackCommand = new DelegateCommandAsync(this.OnDislikeTrackCommand);
        }

        #region INowPlayingModel implementation

        public event EventHandler ActiveSongChanged;

        public event Action<TimeSpan> SeekEnded;

        /// <summary>
        /// Compares the cached song with the player's song by name and artist text, not by
        /// reference, so a different entry object for the same track still counts as valid.
        /// </summary>
        public bool ActiveSongValidForPlayback {
            get {
                return this._activeSong != null && this._playerModel.ActiveSong != null &&
                    this._playerModel.ActiveSong.Name == this._activeSong.Name &&
                    this._playerModel.ActiveSong.ArtistName == this._activeSong.ArtistName;
            }
        }
        public Uri AlbumArt {
            get {
                if (this.ActiveSong == null || this.ActiveSong.AlbumArt == null) {
                    return null;
                }
                if (this.ActiveSong.AlbumArt.IsAbsoluteUri) {
                    return this.ActiveSong.AlbumArt;
                }
                else {
                    return new Uri(String.Format("isostore://is/{0}", this.ActiveSong.AlbumArt), UriKind.Relative);
                }
            }
        }
        public string AlbumArtistName {
            get {
                return ObjectExtensions.NullOrProperty(this.ActiveSong, s => s.AlbumArtistName);
            }
        }
        public string AlbumName {
            get {
                return ObjectExtensions.NullOrProperty(this.ActiveSong, s => s.AlbumName);
            }
        }
        /// <summary>
        /// Contains is checked first so a key that was never written yields false instead of a Get
        /// on an absent key.
        /// </summary>
        public bool AnySongPlayedInApp {
            get {
                return _applicationSettings.Contains(SongPlayedInApp) && _applicationSettings.Get<bool>(SongPlayedInApp);
            }
        }
        public string ArtistId {
            get {
                return ObjectExtensions.NullOrProperty(this.ActiveSong, s => s.ArtistId);
            }
        }
        public string ArtistName {
            get {
                return ObjectExtensions.NullOrProperty(this.ActiveSong, s => s.ArtistName);
            }
        }
        public ICommand DislikeTrackCommand {
            get; private set;
        }
        public TimeSpan Duration {
            get {
                return ObjectExtensions.NullOrProperty(this.ActiveSong, s => s.Duration);
            }
        }
        public string EntityId {
            get {
                return ObjectExtensions.NullOrProperty(this.ActiveSong, s => s.EntityId);
            }
        }
        public int Index {
            get {
                return ObjectExtensions.NullOrProperty(this.ActiveSong, s => s.Index);
            }
        }
        public bool IsActive {
            get {
                return ObjectExtensions.NullOrProperty(this.ActiveSong, s => s.IsActive);
            }
        }
        public bool IsPlaying {
            get {
                return ObjectExtensions.NullOrProperty(this.ActiveSong, s => s.IsPlaying);
            }
        }
        public ICommand LikeTrackCommand {
            get; private set;
        }
        public string Name {
            get {
                return ObjectExtensions.NullOrProperty(this.ActiveSong, s => s.Name);
            }
        }
        public string Origin {
            get {
                return ObjectExtensions.NullOrProperty(this.ActiveSong, s => s.Origin);
            }
        }
        /// <summary>
        /// Read live from the player rather than cached; bindings learn of changes only when
        /// UpdatePosition raises notifications.
        /// </summary>
        public TimeSpan PlayPosition {
            get {
                return this._playerModel.PlayPosition;
            }
        }
        public double? PlayPositionPercentage {
            get {
                return this._playerModel.PlayPositionPercentage;
            }
        }
        public PlayQuality PlaybackQuality {
            get {
                return ObjectExtensions.NullOrProperty(this.ActiveSong, s => s.PlaybackQuality);
            }
        }
        public TrackPopularityState Popularity {
            get {
                return this._popularity;
            }
            set {
                this.SetProperty(ref this._popularity, value, "Popularity");
            }
        }

        /// <summary>
        /// Notifies only on an actual change, so repeated track-set or track-ready events do not
        /// raise redundant notifications.
        /// </summary>
        public bool ProgressIndeterminate {
            get {
                return _progressIndeterminate;
            }
            set {
                if (value != this._progressIndeterminate) {
                    this._progressIndeterminate = value;
                    this.RaisePropertyChanged("ProgressIndeterminate");
                }
            }
        }
        public bool ShowThumbs {
            get {
                // Thumbs are offered only for GarvaTo or Queue sources, and only while thumbs are
                // enabled.
                if ((this._playerModel.RadioType == MusicSourceType.GarvaTo ||
                     this._playerModel.RadioType == MusicSourceType.Queue) &&
                     this._thumbsEnabled.ThumbsEnabled) {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Private so the song can only come from the player via SetActiveSong.
        /// </summary>
        private IMediaQueueEntry ActiveSong {
            get {
                return this._activeSong;
            }
            set {
                // Reassigning the same entry is ignored, so a thumb already given to the current
                // track is not reset by repeated refreshes.
                if (ReferenceEquals(value, this._activeSong)) {
                    return;
                }
                // A different song, including null, clears popularity to None before the swap;
                // this is also what re-enables thumbs after PlayerSkipping or TrackEnded set
                // Disabled.
                this.Popularity = TrackPopularityState.None;
                this._activeSong = value;
                
                // Written on every real change, even to null, so AnySongPlayedInApp becomes true
                // after the first change of song.
                this._applicationSettings.Set(SongPlayedInApp, true);
                this.RaisePropertyChanged("AnySongPlayedInApp");

                if (ActiveSongChanged != null) { ActiveSongChanged(this, EventArgs.Empty); }
            }
        }

        public Stream GetAlbumArt() {
            return ObjectExtensions.NullOrProperty(this.ActiveSong, s => s.GetAlbumArt());
        }

        public void NavigatedFrom() {
            this._playerModel.ActiveSongChanged -= SetActiveSong;
            this._playerModel.PlayerStateChanged -= PlayStateChanged;
            this._playerModel.Skipping -= PlayerSkipping;

            if (this._trackReadySub != null) {
                this._trackReadySub.Dispose();
            }
            if (this._trackSetSub != null) {
                this._trackSetSub.Dispose();
            }
        }

        /// <summary>
        /// Subscribes first, then pulls state directly, since notifications that fired while away
        /// from the page are not replayed. OnTrackSet turns the indeterminate progress on and
        /// OnTrackReady turns it off, so it shows between selecting a track and its being ready.
        /// </summary>
        public void NavigatedTo() {
            this.ProgressIndeterminate = false;
            this._trackSetSub = this._events.OnTrackSet.Subscribe(trackSet => {
                this.ProgressIndeterminate = true;
            });

            this._trackReadySub = this._events.OnTrackReady.Subscribe(trackReady => {
                this.ProgressIndeterminate = false;
            });

            this._playerModel.ActiveSongChanged += this.SetActiveSong;
            this._playerModel.PlayerStateChanged += this.PlayStateChanged;
            this._playerModel.Skipping += this.PlayerSkipping;

            this.SetActiveSong();
            this.PlayStateChanged();
            this.UpdatePosition();
        }
        #endregion

        /// <summary>
        /// With skipping forward disabled the disliked track simply keeps playing.
        /// </summary>
        private void DoSkipIfPossible() {
            if (this._playerModel.SkipForwardEnabled) {
                this._playerModel.SkipNext();
            }
        }

        /// <summary>
        /// Disabled blocks thumbs without taking the semaphore. WaitAsync returns false on timeout,
        /// so the tap is dropped and Release runs only after a successful wait. From None or Like
        /// the state becomes Dislike, sends Dislike and goes on to the toast or skip; from Dislike
        /// it returns to None and sends Undislike.
        /// </summary>
        private async Task OnDislikeTrackCommand() {
            if (Popularity != TrackPopularityState.Disabled && await _trackThumbSemaphore.WaitAsync(SemaphoreTimeoutInMilliseconds)) {
                try {
                    if (Popularity != TrackPopularityState.Dislike) {
                        Popularity = TrackPopularityState.Dislike;
                        this.Scrobble(UserEventAction.Dislike);
                        this.ShowThumbsDownMessage();
                    } else {
                        Popularity = TrackPopularityState.None;
                        this.Scrobble(UserEventAction.Undislike);
                    }
                }
                finally {
                    _trackThumbSemaphore.Release();
                }
            }
        }

        /// <summary>
        /// Mirrors the dislike toggle: None or Dislike becomes Like, Like returns to None with
        /// Unlike; liking never skips and only shows a toast the first time.
        /// </summary>
        private async Task OnLikeTrackCommand() {
            if (Popularity != TrackPopularityState.Disabled && await _trackThumbSemaphore.WaitAsync(SemaphoreTimeoutInMilliseconds)) {
                try {
                    if (Popularity != TrackPopularityState.Like) {
                        Popularity = TrackPopularityState.Like;
                        this.Scrobble(UserEventAction.Like);
                        this.ShowThumbsUpMessage();
                    } else {
                        Popularity = TrackPopularityState.None;
                        this.Scrobble(UserEventAction.Unlike);
                    }
                }
                finally {
                    _trackThumbSemaphore.Release();
                }
            }
        }

        /// <summary>
        /// Unsubscribes first so the handler fires once per toast. The skip happens only if the
        /// track still playing has the entity id recorded when the toast was shown.
        /// </summary>
        private void OnToasterThumbsDownConfirmed(object sender, Coding4Fun.Toolkit.Controls.PopUpEventArgs<string, Coding4Fun.Toolkit.Controls.PopUpResult> popUpEventArgs) {
            this._toaster.ThumbsDownConfirmed -= OnToasterThumbsDownConfirmed;
            if (this.EntityId == this._skipEntityId) {
                this._skipEntityId = null;
                this.DoSkipIfPossible();
            }
        }

        /// <summary>
        /// The Tick handler is always removed first so it is never attached twice, then reattached
        /// only while position advances. TrackEnded disables thumbs until the next song resets
        /// them; any other state just stops the position updates.
        /// </summary>
        private void PlayStateChanged(object sender = null, EventArgs e = null) {
            ApplicationDispatcher.Tick -= this.UpdatePosition;
            switch (this._playerModel.State) {
                case PlayState.Playing:
                case PlayState.Rewinding:
                case PlayState.FastForwarding:
                    ApplicationDispatcher.Tick += this.UpdatePosition;
                    break;
                case PlayState.TrackEnded:
                    this.Popularity = TrackPopularityState.Disabled;
                    break;
            }
        }

        /// <summary>
        /// Disables thumbs while moving to another track; the next ActiveSong assignment restores
        /// None.
        /// </summary>
        private void PlayerSkipping(object sender, EventArgs eventArgs) {
            this.Popularity = TrackPopularityState.Disabled;
        }

        /// <summary>
        /// The returned task is discarded, so the command completes before the event is logged and
        /// the caller does not observe failures from ScrobbleCore.
        /// </summary>
        private void Scrobble(UserEventAction userAction) {
            this.ScrobbleCore(userAction);
        }

        private async Task ScrobbleCore(UserEventAction userAction) {
            // ConfigureAwait(false) lets the continuation leave the UI thread; it touches only
            // sign-in and analytics, no bound property. A null event means nothing is logged, and
            // logging is handed to EnsureValidAuthenticatedSession as a callback.
            UserEvent userEvent = await this._playerModel.CreateUserEvent(userAction).ConfigureAwait(false);
            if (userEvent != null) {
                this._signInManager.EnsureValidAuthenticatedSession(() => {
                    this._musicClientAnalytics.LogUserEvent(userEvent);
                });
            }
        }

        /// <summary>
        /// Raising with String.Empty tells bindings that all properties changed, refreshing every
        /// forwarded property even when the setter ignored an unchanged song.
        /// </summary>
        private void SetActiveSong(object sender = null, EventArgs e = null) {
            this.ActiveSong = this._playerModel.ActiveSong;
            this.RaisePropertyChanged(String.Empty);
        }

        /// <summary>
        /// On the first dislike the track id is recorded, the confirmation handler hooked and the
        /// key written at once, so the toast never repeats even if never confirmed; the skip then
        /// waits for confirmation. Every later dislike skips immediately.
        /// </summary>
        private void ShowThumbsDownMessage() {
            if (!this._applicationSettings.Contains(ThumbsDownMessageShown)) {
                this._skipEntityId = this.EntityId;
                this._toaster.ThumbsDownConfirmed += OnToasterThumbsDownConfirmed;
                this._toaster.ShowThumbsDownMessage();
                this._applicationSettings.Set(ThumbsDownMessageShown, true);
            } else {
                this.DoSkipIfPossible();
            }
        }

        /// <summary>
        /// Only a one-time toast; liking has no effect on playback.
        /// </summary>
        private void ShowThumbsUpMessage() {
            if (!this._applicationSettings.Contains(ThumbsUpMessageShown)) {
                this._toaster.ShowThumbsUpMessage();
                this._applicationSettings.Set(ThumbsUpMessageShown, true);
            }
        }

        /// <summary>
        /// Serves as both the Tick handler and an explicit refresh; the two notified properties
        /// read the player live.
        /// </summary>
        private void UpdatePosition(object sender = null, EventArgs e = null) {
            this.RaisePropertyChanged("PlayPosition", "PlayPositionPercentage");
        }
    }
}

/*
 * Drives the player page by exposing the commands the view binds to for play, pause, skip, artist
 * navigation and thumbs, and passing each one on to the player model or the thumbs service. On
 * resume it starts the player timer, subscribes to player-detail and network changes, and
 * registers an error callback; then it refreshes the loading flag and the title. PauseHook removes
 * the two event subscriptions again. Detail changes refresh the flag and the title. Errors are
 * shown through the error service, and fatal errors close and dismiss the page. A network
 * reconnection restarts playback after a non-fatal error, and each thumbs tip dialog is shown only
 * once, tracked in application settings.
 */
#region Using Directives

using System;
using System.Diagnostics;
using System.Threading.Tasks;
using Cirrious.CrossCore.Core;
using Cirrious.MvvmCross.Plugins.Visibility;
using Nokia.Music.Commands;
using Nokia.Music.Features.ClientSpecific;
using Nokia.Music.Features.Errors;
using Nokia.Music.Features.Extensions;
using Nokia.Music.Features.Player;
using Nokia.Music.Features.Thumbs;
using IThumbs = Nokia.Music.Features.Thumbs.IThumbs; // not Nokia.Music.Features.Player.IThumbs
using Nokia.Music.Features.Types.Dialog;
using Nokia.Music.Features.UserHistory.Schema;
using Nokia.Music.Features.Utilities.Logging;
using Nokia.Music.Features.Utilities.Timers;
using ServerTime = Nokia.Music.Features.Utilities.Timers.ServerTime; // not System.ServerTime
using Nokia.Music.Navigation;
using Nokia.Music.Strings;
using Cirrious.MvvmCross.ViewModels;

#endregion

namespace Nokia.Music.ViewModels.Player
{
    /// <summary>
    /// ViewModel for the player page
    /// </summary>
    public sealed class PlayerViewModel : BaseViewModel
    {
        #region properties

        /// <summary>
        /// Bundle key whose value, when present, becomes the page title in InitFromBundle instead
        /// of the playlist name.
        /// </summary>
        public const string PageNameKey = "Player";

        /// <summary>
        /// Cached copies of the thumbs-tip flags; null means the value has not been read from
        /// application settings yet, so each flag is read from settings at most once per instance.
        /// </summary>
        private bool? _seenThumbsDownMessage;
        private bool? _seenThumbsUpMessage;
        /// <summary>
        /// Created on first read by the ThumbDownCommand and ThumbUpCommand getters, so the same
        /// instance is returned on every access; the other command properties build a new command
        /// on each read.
        /// </summary>
        private IMusicCommand _thumbUpCommand;
        private IMusicCommand _thumbdownCommand;
        /// <summary>
        /// Holds the Fatal flag of the last error passed to OnErrorRaised; while it is true, a
        /// network reconnection does not restart playback.
        /// </summary>
        private bool _isFatalError;

        /// <summary>
        /// Consulted by SkipForwardCommand only when the current item is skip restricted.
        /// </summary>
        private readonly ISkipLimitModel _skipLimitModel;
        private readonly IDeviceDetails _deviceDetails;
        private readonly IPlayerTimer _playerTimer;

        #endregion

        /// <summary>
        /// Event to notify the view that the ViewModel should be dismissed.
        /// </summary>
        public event EventHandler ViewDismissed;

        /// <summary>
        /// Constructor for PlayerViewModel.
        /// </summary>
        /// <param name="thumbs">The thumb service to use</param>
        /// <param name="backgroundArtworkViewModel">The background item ViewModel to use.</param>
        /// <param name="deviceDetails">The details of the current device</param>
        /// <param name="playerTimer">A timer that can be used to track when the active player is playing.</param>
        public PlayerViewModel(IThumbs thumbs, BackgroundArtworkViewModel backgroundArtworkViewModel, IInitiatePlayback initiatePlayback, ISkipLimitModel skipLimitModel, IDeviceDetails deviceDetails, IPlayerTimer playerTimer)
        {
            // Services are only stored here; the event handlers are attached later, in
            // ResumeHookAsync, not in the constructor.
            Thumbs = thumbs;
            BackgroundArtwork = backgroundArtworkViewModel;
            _skipLimitModel = skipLimitModel;
            _deviceDetails = deviceDetails;
            _playerTimer = playerTimer;
        }

        /// <summary>
        /// Gets a view model containing the background artwork.
        /// </summary>
        public BackgroundArtworkViewModel BackgroundArtwork { get; private set; }

        /// <summary>
        /// Gets the name of this page.
        /// </summary>
        public override NavigationPage NavigationPageName
        {
            get
            {
                return NavigationPage.Player;
            }
        }

        public IMusicCommand ArtistDetailsNavigateCommand
        {
            get
            {
                return new Command(() =>
                {
                    // Artist id and name are read from the current player details when the command
                    // runs, not when it is created, so it follows whatever track is current at the
                    // tap.
                    ShowViewModel<ArtistDetailsViewModel>(new { artistId = PlayerDetails.ArtistId, artistName = PlayerDetails.ArtistName });
                });
            }
        }

        /// <summary>
        /// Returns true if thumbs should be shown to the user
        /// </summary>
        public bool ShouldShowThumbs
        {
            get
            {
                return Thumbs.ShowThumbs;
            }
        }

        /// <summary>
        /// Command to move to the previous song in the playlist
        /// </summary>
        public IAsyncMusicCommand SkipBackwardCommand
        {
            get
            {
                return new AsyncCommand(
                    async () =>
                    {
                        await this.PlayerModel.SkipBackward();
                    });
            }
        }

        /// <summary>
        /// Command to move to the next song in the playlist.
        /// Implements a skip limit.
        /// </summary>
        public IAsyncMusicCommand SkipForwardCommand
        {
            get
            {
                return new AsyncCommand(
                    async () =>
                    {
                        // The limit applies only to restricted items: with IsSkipRestricted true
                        // and no skips remaining, a dialog showing AllowedSkips appears and the
                        // player is not advanced; with skips remaining, or on an unrestricted
                        // item, SkipForward runs.
                        if (this.PlayerDetails.IsSkipRestricted)
                        {
                            if (!_skipLimitModel.HasSkipsRemaining)
                            {
                                Logger.Debug(this, "Ignoring skip. Skip is restricted. Is advert? {0}", this.PlayerDetails.Advert != null);
                                var messageDialogInfo = new MessageBoxInfo
                                {
                                    MessageTitle = Translation.C_SkipLimitDialogTitle,
                                    MessageBody = new[] { string.Format(Translation.C_SkipLimitDialogBody, this.PlayerDetails.AllowedSkips) },
                                    PositiveButtonLabel = Translation.C_OkButton,
                                    SubPageName = NavigationSubPage.SkipDialog,
                                    PositiveNavigationControl = NavigationControl.OkButton,
                                    StayOnCurrentPage = true
                                };
                                // StayOnCurrentPage keeps the player page open behind the dialog,
                                // and the return that follows ensures SkipForward is not called.
                                ErrorService.ShowDialog(messageDialogInfo);
                                return;
                            }
                        }
                        await this.PlayerModel.SkipForward();
                    });
            }
        }

        /// <summary>
        /// Mark track as unliked
        /// </summary>
        public IMusicCommand ThumbDownCommand
        {
            get
            {
                // The ?? assignment creates the command on the first read only.
                _thumbdownCommand = _thumbdownCommand ?? new Command(DoThumbDownCommand);
                return _thumbdownCommand;
            }
        }

        /// <summary>
        /// Mark track as liked
        /// </summary>
        public IMusicCommand ThumbUpCommand
        {
            get
            {
                _thumbUpCommand = _thumbUpCommand ?? new Command(DoThumbUpCommand);
                return _thumbUpCommand;
            }
        }

        /// <summary>
        /// The thumb service to use
        /// </summary>
        public IThumbs Thumbs { get; private set; }

        bool SeenThumbsDownMessage
        {
            get
            {
                // The persisted flag is read on first access and kept in the nullable field, so
                // the cast below is never applied to null.
                if (_seenThumbsDownMessage == null)
                {
                    _seenThumbsDownMessage = this.ApplicationSettings.Value<bool>("SeenThumbsDownMessageKey");
                }
                return (bool)_seenThumbsDownMessage;
            }
            set
            {
                // Updates the cache and the settings together, so later instances read the same
                // flag instead of showing the tip again.
                _seenThumbsDownMessage = value;
                this.ApplicationSettings.PutValue("SeenThumbsDownMessageKey", value);
            }
        }

        /// <summary>
        /// Same caching and persistence pattern as SeenThumbsDownMessage, using its own settings
        /// key.
        /// </summary>
        bool SeenThumbsUpMessage
        {
            get
            {
                if (_seenThumbsUpMessage == null)
                {
                    _seenThumbsUpMessage = this.ApplicationSettings.Value<bool>("SeenThumbsUpMessageKey");
                }
                return (bool)_seenThumbsUpMessage;
            }
            set
            {
                _seenThumbsUpMessage = value;
                this.ApplicationSettings.PutValue("SeenThumbsUpMessageKey", value);
            }
        }

        /// <summary>
        /// Pause playback
        /// </summary>
        public IMusicCommand PauseCommand
        {
            get
            {
                // The handler logs the request and then awaits Pause on the player model; a new
                // command is built on every read of this property.
                return new Command(
                    async () =>
                    {
                        Logger.Info(this, "Pause command invoked");
                        await this.PlayerModel.Pause();
                    });
            }
        }

        /// <summary>
        /// Begin/resume playback
        /// </summary>
        public IMusicCommand PlayCommand
        {
            get
            {
                return new Command(
                    async () =>
                    {
                        Logger.Info(this, "Play command invoked");
                        await this.PlayerModel.Play();
                    });
            }
        }

        /// <param name="parameters">The bundle of parameters</param>
        protected override void InitFromBundle(IMvxBundle parameters)
        {
            base.InitFromBundle(parameters);

            // A caller-supplied value under PageNameKey takes priority; otherwise the playlist
            // name is used. SetupViewBoundProperties and OnPlayerDetailsChanged also set ViewTitle
            // to the playlist name, replacing a bundle title whenever they run.
            if (parameters.Data.ContainsKey(PageNameKey))
            {
                ViewTitle = parameters.Data[PageNameKey];
            }
            else
            {
                ViewTitle = PlayerDetails.PlaylistName;
            }
        }

        /// <summary>
        /// Clean Up the view when the view is transitioning to leave the view alive in the backstack.
        /// </summary>
        public override void PauseHook()
        {
            base.PauseHook();

            // Removes the two subscriptions added by AttachEventHandlers, so a page kept in the
            // backstack stops reacting to player and network changes; the callback registered with
            // SetOnErrorCallback is not cleared here.
            PlayerModel.PlayerDetailsChanged -= OnPlayerDetailsChanged;
            _deviceDetails.NetworkConnectionStatusChanged -= OnNetworkConnectionChanged;
        }

        /// <summary>
        /// Refreshes the screen for when navigating backwards via the hardware back button
        /// </summary>
        public override async Task ResumeHookAsync(bool suppressNavigation = false)
        {
            // The timer starts first, then base resume runs, and handlers are attached before the
            // initial refresh, so a details change raised after attachment reaches
            // OnPlayerDetailsChanged instead of falling between the refresh and the subscription.
            _playerTimer.Start();
            await base.ResumeHookAsync(suppressNavigation);
            // Each call adds the PlayerDetailsChanged and network handlers again, so PauseHook
            // must run between resumes to keep a single subscription.
            AttachEventHandlers();
            // Update and set the initial properties for the viewmodel.
            // These will be updated when the player notifies of changes (this relies on the PlayerModel being a singleton).
            UpdatePlayerDetailsFlags(PlayerModel.PlayerDetails);
            SetupViewBoundProperties();
            // An error dialog is shown on resume only while the player is in the Error state and
            // the details are not loaded yet; a None state at that point shows nothing.
            if (PlayerModel.PlayerState == PlayerState.Error && IsLoading)
            {
                var error = PlayerDetails.ErrorState;
                if (error == ErrorState.None)
                {
                    return;
                }

                // The reported code is the prefix PVM1_ followed by the player's error code; no
                // callback is passed, so the page stays open.
                ErrorService.ShowGarvaToError(error , "PVM1_" + PlayerDetails.ErrorCode, null, false);
            }
        }

        private void OnPlayPositionTimer()
        {
            // Hands the async play-position update to Dispatcher.ToBackground instead of awaiting
            // it, so this method returns at once.
            Dispatcher.ToBackground(async () =>
            {
                await this.PlayerModel.UpdatePlayPositionAsync();
            });
        }

        private void AttachEventHandlers()
        {
            PlayerModel.PlayerDetailsChanged += OnPlayerDetailsChanged;
            // Errors arrive through a callback registration rather than an event, so PauseHook's
            // unsubscriptions do not cover this path.
            PlayerModel.SetOnErrorCallback(OnErrorRaised);
            _deviceDetails.NetworkConnectionStatusChanged += OnNetworkConnectionChanged;
        }

        private void OnNetworkConnectionChanged(object sender, EventArgs e)
        {
            // Playback restarts only when all three conditions hold: the network is available, the
            // player is in the Error state, and the last reported error was not fatal. For
            // example, a reconnection after a fatal error leaves the player stopped.
            if (_deviceDetails.IsNetworkAvailable && PlayerModel.PlayerState == PlayerState.Error && !_isFatalError)
            {
                // Properties are re-raised before PlayCommand runs, so bound views refresh from
                // the current state first.
                this.RaiseAllPropertiesChanged();
                PlayCommand.Execute();
            }
        }

        private void DoThumbDownCommand()
        {
            // The thumb is recorded before any dialog or skip happens.
            Thumbs.Down();

            if (!SeenThumbsDownMessage)
            {
                // The flag is set, and persisted, before the dialog is shown, so the tip appears
                // only on the first thumbs down, including across later sessions.
                SeenThumbsDownMessage = true;
                ErrorService.ShowDialog(new MessageBoxInfo
                {
                    MessageType = MessageBoxType.ThumbsDownMessage,
                    MessageTitle = Translation.C_ThumbsDownDialogTitle,
                    MessageBody = new[] { Translation.C_ThumbsDownDialogText },
                    SubPageName = NavigationSubPage.ThumbsControlModalInfoTipDown,
                    PositiveButtonLabel = Translation.C_OkButton,
                    PositiveButtonAction = (result) => { },
                    PositiveNavigationControl = NavigationControl.OkButton,
                    StayOnCurrentPage = true
                });
            }
            // Skip only if not a radio advert
            if (!this.PlayerDetails.IsSkipRestricted)
            {
                // The skip is started without being awaited; because IsSkipRestricted is false
                // here, SkipForwardCommand skips its limit check and goes straight to SkipForward.
                SkipForwardCommand.ExecuteAsync();
            }
        }

        private void DoThumbUpCommand()
        {
            // Unlike thumbs down, a thumbs up never skips the track.
            Thumbs.Up();

            if (!SeenThumbsUpMessage)
            {
                SeenThumbsUpMessage = true;
                ErrorService.ShowDialog(new MessageBoxInfo
                {
                    MessageType = MessageBoxType.ThumbsUpMessage,
                    MessageTitle = Translation.C_ThumbsUpDialogTitle,
                    MessageBody = new[] { Translation.C_ThumbsUpDialogText },
                    SubPageName = NavigationSubPage.ThumbsControlModalInfoTipUp,
                    PositiveButtonLabel = Translation.C_OkButton,
                    PositiveButtonAction = (result) => { },
                    PositiveNavigationControl = NavigationControl.OkButton,
                    StayOnCurrentPage = true
                });
            }
        }

        private void OnPlayerDetailsChanged(IPlayerDetails playerDetails)
        {
            // Both calls set IsLoading: the first from the details passed with the event, the
            // second from the PlayerDetails property; the title is then taken from the passed
            // details.
            UpdatePlayerDetailsFlags(playerDetails);
            SetupViewBoundProperties();
            ViewTitle = playerDetails.PlaylistName;
        }

        private void UpdatePlayerDetailsFlags(IPlayerDetails playerDetails)
        {
            IsLoading = !playerDetails.IsLoaded;
        }

        private void SetupViewBoundProperties()
        {
            IsLoading = !this.PlayerDetails.IsLoaded;
            ViewTitle = this.PlayerDetails.PlaylistName;
        }

        /// <summary>
        /// Triggers the view model to be dismissed.
        /// </summary>
        public void DismissView()
        {
            // The null check avoids invoking the event when nothing has subscribed, which would
            // throw a NullReferenceException.
            if (ViewDismissed != null)
            {
                ViewDismissed(this, new EventArgs());
            }
        }

        private void OnErrorRaised(ErrorServiceEventArgs errorServiceEventArgs)
        {
            var errorState = errorServiceEventArgs.ErrorState;
            // When the server-time check reports the device date as incorrect, the incoming error
            // is shown as SslError whatever its original state.
            if (ServerTime.UtcNow.IsCurrentDateIncorrect())
            {
                errorState = ErrorState.SslError;
            }

            // Recorded for every error, fatal or not, so a later non-fatal error clears the flag
            // and lets a reconnection restart playback again.
            _isFatalError = errorServiceEventArgs.Fatal;

            if (errorServiceEventArgs.Fatal)
            {
                // For fatal errors, the dialog callback closes this view model and raises
                // ViewDismissed, which removes the page; the PVM2_ and PVM3_ prefixes separate the
                // fatal path from the non-fatal path in the reported code.
                ErrorService.ShowGarvaToError(errorState, "PVM2_" + errorServiceEventArgs.ErrorCode,
                    (x) =>
                    {
                        this.Close(this);
                        this.DismissView();
                    },
                    false
                );

                return;
            }

            ErrorService.ShowGarvaToError(errorState, "PVM3_" + errorServiceEventArgs.ErrorCode, null, false);
        }
    }
}

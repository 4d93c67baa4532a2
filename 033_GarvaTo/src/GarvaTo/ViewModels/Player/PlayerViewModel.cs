/*
 * Drives the full player screen. Each resume starts the player timer, subscribes to player-detail
 * changes, offline-mix collection changes and the player's error callback, then refreshes loading
 * state, title, pre-release and offline flags. Pause removes the two event subscriptions and stops
 * level updates. Detail changes and offline-collection changes both lead to
 * UpdateOfflineVersionOfPlayingMix, which matches the playing radio mix to a stored offline mix by
 * seeds. Thumb commands forward to IThumbs and show an explanatory dialog once, remembered in
 * application settings. Errors go to the message box service with a code prefix for each path, and
 * fatal ones close the view and raise ViewDismissed.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using GarvaTo.Commands;
using GarvaTo.Features;
using GarvaTo.Features.Cloud;
using GarvaTo.Features.Download;
using GarvaTo.Features.Errors;
using GarvaTo.Features.Extensions;
using GarvaTo.Features.Offline;
using GarvaTo.Features.Player;
using GarvaTo.Features.Playables;
using GarvaTo.Features.Thumbs;
using GarvaTo.Features.Types;
using GarvaTo.Features.Types.Dialog;
using GarvaTo.Features.Types.Radio;
using GarvaTo.Features.UserHistory.Schema;
using GarvaTo.Features.Utilities.Timers;
using GarvaTo.Navigation;
using GarvaTo.Strings;
using Nokia.Music.Types;
using Cirrious.MvvmCross.Plugins.Messenger;
using Cirrious.MvvmCross.ViewModels;
using ServerTime = GarvaTo.Features.Utilities.Timers.ServerTime;

namespace GarvaTo.ViewModels.Player
{
    public sealed class PlayerViewModel : PlaybackViewModelBase
    {
        /// <summary>
        /// Bundle key. When it is present in the navigation parameters, its value becomes ViewTitle
        /// instead of the playlist name.
        /// </summary>
        public const string PageNameKey = "Player";
        /// <summary>
        /// Raised by DismissView, which also runs after the dialog for a fatal error is
        /// acknowledged.
        /// </summary>
        public event EventHandler ViewDismissed;
        /// <summary>
        /// The constructor only stores dependencies. Event wiring happens in ResumeHookAsync so
        /// that PauseHook can undo it.
        /// </summary>
        public PlayerViewModel(IThumbs thumbs,
            BackgroundArtworkViewModel backgroundArtworkViewModel,
            ISkipLimitModel skipLimitModel,
            IPlayerTimer playerTimer,
            IOnDemandConfiguration onDemandConfiguration,
            IInitiatePlayback initiatePlayback,
            IOfflineMixesModel offlineMixesModel)
            : base(skipLimitModel, onDemandConfiguration)
        {
            Thumbs = thumbs;
            BackgroundArtwork = backgroundArtworkViewModel;
            _playerTimer = playerTimer;
            _initiatePlayback = initiatePlayback;
            _offlineMixesModel = offlineMixesModel;
        }

        public BackgroundArtworkViewModel BackgroundArtwork { get; private set; }

        public bool IsPreRelease
        {
            get { return _isPreRelease; }
            set { SetProperty(ref _isPreRelease, value); }
        }

        public bool IsOfflineable
        {
            get { return false; }
            set { SetProperty(ref _isOfflineable, value); }
        }

        /// <summary>
        /// Set by UpdateOfflineVersionOfPlayingMix. It is null when no stored offline mix has the
        /// same seeds as the playing radio mix, and it is left unchanged while a non-radio playable
        /// is current.
        /// </summary>
        public OfflineMix OfflineVersionOfPlayingMix
        {
            get
            {
                return _offlineVersionOfPlayingMix;
            }

            set
            {
                _offlineVersionOfPlayingMix = value;
                RaisePropertyChanged("OfflineVersionOfPlayingMix");
            }
        }

        /// <summary>
        /// Derived status: NoMedia when there is no offline copy, otherwise the offline entry's
        /// DownloadStatus, raised to Offline when the player's current mix is itself the offline
        /// one.
        /// </summary>
        public DownloadStatus CurrentMixOfflineStatus
        {
            get
            {
                return _currentMixOfflineStatus;
            }

            set
            {
                _currentMixOfflineStatus = value;
                RaisePropertyChanged("CurrentMixOfflineStatus");
            }
        }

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
                // The analytics control is registered every time this property is read, not when
                // the command runs. Each read builds a new command, and the lambda reads
                // PlayerDetails' artist id and name at execution time.
                NavigationAnalyticsCollector.RegisterControl(NavigationControl.ArtistAlbumPlayName);
                return new Command(() => ShowViewModel<ArtistDetailsViewModel>(new ArtistDetailsViewModel.NavObject(PlayerDetails.ArtistId, PlayerDetails.ArtistName)));
            }
        }

        public IMusicCommand AlbumDetailsNavigateCommand
        {
            get { return new Command(DoAlbumDetailsNavigateCommand); }
        }

        public IMusicCommand OfflineMixCommand
        {
            get { return new Command(DoOfflineMixCommandAsync); }
        }

        public bool ShouldShowThumbs
        {
            get { return Thumbs.ShowThumbs; }
        }

        public IMusicCommand ThumbDownCommand
        {
            // Created on first read and cached, so every read returns the same command instance to
            // the bindings.
            get { return _thumbdownCommand = _thumbdownCommand ?? new Command(DoThumbDownCommand); }
        }

        public IMusicCommand ThumbUpCommand
        {
            get { return _thumbUpCommand = _thumbUpCommand ?? new Command(DoThumbUpCommand); }
        }

        public bool ShowHeart
        {
            get
            {
                return _showHeart;
            }

            set
            {
                _showHeart = value;
                RaisePropertyChanged("ShowHeart");
            }
        }

        /// <summary>
        /// Example: a RadioPlayable whose mix has seeds S, and a stored offline mix whose Mix.Seeds
        /// == S with status Downloading, gives status Downloading. If
        /// PlayerModel.CurrentMix.IsOffline is true, the status becomes Offline.
        /// </summary>
        private void UpdateOfflineVersionOfPlayingMix()
        {
            var mix = PlayableAsMix();

            if (mix == null)
            {
                // For non-radio playables both offline properties keep the values from the
                // previous mix.
                return;
            }

            // Reset first so that a failed match ends at NoMedia instead of the previous mix's
            // status.
            CurrentMixOfflineStatus = DownloadStatus.NoMedia;

            // The null-conditional chain yields null, which means no offline version, when the
            // model or its collection is null.
            OfflineVersionOfPlayingMix = _offlineMixesModel?.OfflineMixes?.FirstOrDefault(x => x.Mix.Seeds == mix.Seeds);

            if (OfflineVersionOfPlayingMix != null)
            {
                CurrentMixOfflineStatus = OfflineVersionOfPlayingMix.DownloadStatus;
                // Comparing with == true treats a null CurrentMix as not offline.
                if (PlayerModel.CurrentMix?.IsOffline == true)
                {
                    CurrentMixOfflineStatus = DownloadStatus.Offline;
                }
            }
        }

        private void CheckIfIsPreRelease()
        {
            // IsPreRelease keeps its previous value when the current playable is not a radio mix.
            var mix = PlayableAsMix();
            if (mix != null)
            {
                IsPreRelease = mix.IsPreReleaseContent;
            }
        }

        private void CheckIfIsOfflineable()
        {
            //Offline mixes handling
            IsOfflineable = IsPreRelease;

            // The pre-release value set above stands only when there is no current playable;
            // otherwise SupportsTakingOffline replaces it. SetupViewBoundProperties runs
            // CheckIfIsPreRelease first, so the fallback is current.
            if (PlayerModel != null && PlayerModel.CurrentPlayable != null)
            {
                IsOfflineable = PlayerModel.CurrentPlayable.SupportsTakingOffline;
            }
        }

        public IThumbs Thumbs { get; private set; }

        private bool SeenThumbsDownMessage
        {
            get
            {
                // On first read the value is loaded from ApplicationSettings and cached. The
                // setter writes both the cache and the settings, so the dialog appears once across
                // sessions.
                if (!_seenThumbsDownMessage.HasValue)
                {
                    _seenThumbsDownMessage = ApplicationSettings.SeenThumbsDownMessage;
                }
                return _seenThumbsDownMessage.Value;
            }
            set
            {
                _seenThumbsDownMessage = value;
                ApplicationSettings.SeenThumbsDownMessage = value;
            }
        }

        private bool SeenThumbsUpMessage
        {
            get
            {
                // Same lazy cache and persisted write as SeenThumbsDownMessage, for the thumbs-up
                // dialog.
                if (!_seenThumbsUpMessage.HasValue)
                {
                    _seenThumbsUpMessage = ApplicationSettings.SeenThumbsUpMessage;
                }
                return _seenThumbsUpMessage.Value;
            }
            set
            {
                _seenThumbsUpMessage = value;
                ApplicationSettings.SeenThumbsUpMessage = value;
            }
        }

        private void DoOfflineMixCommandAsync()
        {
        }

        protected override void InitFromBundle(IMvxBundle parameters)
        {
            base.InitFromBundle(parameters);

            if (parameters.Data.ContainsKey(PageNameKey))
            {
                // An explicit title from the bundle takes priority. Note that
                // SetupViewBoundProperties, which runs on every resume, sets ViewTitle to the
                // playlist name again.
                ViewTitle = parameters.Data[PageNameKey];
            }
            else
            {
                ViewTitle = PlayerDetails.PlaylistName;
            }
        }

        public override void PauseHook()
        {
            base.PauseHook();
            
            // These two lines undo the two subscriptions made in AttachEventHandlers. Each resume
            // adds them again, so without this a handler would be attached twice.
            PlayerModel.PlayerDetailsChanged -= OnPlayerDetailsChanged;
            _offlineMixesModel.OfflineMixes.CollectionChanged -= OfflineMixesChanged;
            // Level updates stop while paused. ResumeHookAsync starts the timer again.
            _playerTimer.UpdatingLevels = false;
        }

        public override async Task ResumeHookAsync(bool suppressNavigation = false)
        {
            _playerTimer.Start();
            await base.ResumeHookAsync(suppressNavigation);
            // Handlers are attached after the base resume finishes. The state below is then
            // refreshed directly, because changes made while paused were not observed.
            AttachEventHandlers();

            UpdateOfflineVersionOfPlayingMix();

            UpdatePlayerDetailsFlags(PlayerModel.PlayerDetails);
            SetupViewBoundProperties();

            // If the model is in an error state and we are loading from a new resume then we raise the error here.
            if (PlayerModel.PlayerState == PlayerState.Error && IsLoading)
            {
                var errorState = PlayerDetails.ErrorState;

                // The code prefix shows which path raised the error: PVM4 for terms not accepted,
                // PVM1 for other errors. NoError shows no dialog.
                if (errorState == ErrorState.TermsNotAccepted)
                {
                    MessageBoxService.ShowGarvaToError(errorState, "PVM4_" + PlayerDetails.ErrorCode);
                }
                else if (errorState != ErrorState.NoError)
                {
                    MessageBoxService.ShowGarvaToError(errorState, "PVM1_" + PlayerDetails.ErrorCode);
                }
            }
        }

        private void AttachEventHandlers()
        {
            PlayerModel.PlayerDetailsChanged += OnPlayerDetailsChanged;
            _offlineMixesModel.OfflineMixes.CollectionChanged += OfflineMixesChanged;
            PlayerModel.SetOnErrorCallback(OnErrorRaised);
        }

        private void OfflineMixesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Any kind of change to the collection, whether add, remove or reset, recomputes the
            // match.
            UpdateOfflineVersionOfPlayingMix();
        }

        private void DoThumbDownCommand()
        {
            // The thumb action runs every time. Only the explanatory dialog is limited to the
            // first use.
            Thumbs.Down();

            if (!SeenThumbsDownMessage)
            {
                SeenThumbsDownMessage = true;

                var info = new MessageBoxInfo
                {
                    MessageType = MessageBoxType.Warning,
                    MessageTitle = Translation.C_ThumbsDownDialogTitle,
                    MessageBody = new[] { Translation.C_ThumbsDownDialogText },
                    SubPageName = NavigationSubPage.ThumbsDownConfirmationDialog,
                    PositiveButtonLabel = Translation.C_OkButton,
                    PositiveButtonAction = (result) => { },
                    PositiveNavigationControl = NavigationControl.ModalConfirmationOk,
                    StayOnCurrentPage = true
                };

                MessageBoxService.ShowDialog(info);
            }
        }

        private Mix PlayableAsMix()
        {
            // Only RadioPlayable converts to a Mix, through ToMix. Every other playable returns
            // null, which callers treat as leaving mix-derived state unchanged.
            if (PlayerModel.CurrentPlayable is RadioPlayable)
            {
                var playable = PlayerModel.CurrentPlayable as RadioPlayable;
                if (playable != null)
                {
                    return playable.ToMix();
                }
            }

            return null;
        }

        private void DoThumbUpCommand()
        {
            Thumbs.Up();
            // ShowHeart is refreshed only once the first-time dialog has been seen. On the call
            // that shows the dialog, ShowHeart keeps its previous value.
            if (!SeenThumbsUpMessage)
            {
                SeenThumbsUpMessage = true;

                var info = new MessageBoxInfo
                {
                    MessageType = MessageBoxType.Information,
                    MessageTitle = Translation.C_ThumbsUpDialogTitle,
                    MessageBody = new[] { Translation.C_ThumbsUpDialogText },
                    SubPageName = NavigationSubPage.MusicTasteUserFeedbackConfirmationDialog,
                    PositiveButtonLabel = Translation.C_OkButton,
                    PositiveButtonAction = (result) => { },
                    PositiveNavigationControl = NavigationControl.ModalConfirmationOk,
                    StayOnCurrentPage = true
                };

                MessageBoxService.ShowDialog(info);
            }
            else
            {
                ShowHeart = Thumbs.ThumbState == ThumbState.On;
            }
        }

        private void OnPlayerDetailsChanged(IPlayerDetails playerDetails)
        {
            UpdatePlayerDetailsFlags(playerDetails);
            SetupViewBoundProperties();

            // Sets the title from the details object passed in. SetupViewBoundProperties, just
            // above, set it from the PlayerDetails property.
            ViewTitle = playerDetails.PlaylistName;

            UpdateOfflineVersionOfPlayingMix();
        }

        private void UpdatePlayerDetailsFlags(IPlayerDetails playerDetails)
        {
            // Uses the details object passed in rather than the PlayerDetails property.
            IsLoading = !playerDetails.IsLoaded;
        }

        private void SetupViewBoundProperties()
        {
            IsLoading = !PlayerDetails.IsLoaded;
            ViewTitle = PlayerDetails.PlaylistName;

            CheckIfIsPreRelease();
            CheckIfIsOfflineable();
        }

        public void DismissView()
        {
            // The null check keeps the call from failing when no handler is subscribed.
            if (ViewDismissed != null)
            {
                ViewDismissed(this, new EventArgs());
            }
        }

        private void OnErrorRaised(ErrorServiceEventArgs errorServiceEventArgs)
        {
            var error = errorServiceEventArgs.ErrorState;

            // We convert to ErrorState.IncorrectSetting if the device date is incorrect.
            if (ServerTime.UtcNow.IsCurrentDateIncorrect())
            {
                error = ErrorState.IncorrectSetting;
            }

            if (error == ErrorState.TermsNotAccepted)
            {
                // This path uses PlayerDetails.ErrorCode, while PVM2 and PVM3 use the code carried
                // by the event.
                MessageBoxService.ShowGarvaToError(error, "PVM5_" + PlayerDetails.ErrorCode,
                    result =>
                    {
                        if (errorServiceEventArgs.Fatal)
                        {
                            // Runs inside the dialog's result callback, so the view closes and
                            // ViewDismissed fires only after the user answers, and only for fatal
                            // errors.
                            Close(this);
                            DismissView();
                        }
                    }, !errorServiceEventArgs.Fatal);
            }
            else if (errorServiceEventArgs.Fatal)
            {
                MessageBoxService.ShowGarvaToError(error, "PVM2_" + errorServiceEventArgs.ErrorCode,
                    result =>
                    {
                        if (errorServiceEventArgs.Fatal)
                        {
                            Close(this);
                            DismissView();
                        }
                    }, !errorServiceEventArgs.Fatal);
            }
            else
            {
                MessageBoxService.ShowGarvaToError(error, "PVM3_" + errorServiceEventArgs.ErrorCode, null, !errorServiceEventArgs.Fatal);
            }
        }

        private void DoAlbumDetailsNavigateCommand()
        {
        }

        private IMusicCommand _thumbUpCommand;
        private IMusicCommand _thumbdownCommand;
        /// <summary>
        /// Null means the value has not yet been read from ApplicationSettings.
        /// </summary>
        private bool? _seenThumbsDownMessage;
        private bool? _seenThumbsUpMessage;
        private readonly IInitiatePlayback _initiatePlayback;
        private bool _isPreRelease;
        private bool _isOfflineable;
        private bool _showHeart;
        private IPlayerTimer _playerTimer;
        private IOfflineMixesModel _offlineMixesModel;
        private OfflineMix _offlineVersionOfPlayingMix;
        private DownloadStatus _currentMixOfflineStatus;
    }
}

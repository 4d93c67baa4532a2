namespace Nokia.Music.ViewModels
{
    using Cirrious.MvvmCross.ViewModels;
    using Nokia.Music.Commands;
    using Nokia.Music.Features.Account.Taste;
    using Nokia.Music.Features.Errors;
    using Nokia.Music.Features.Player;
    using Nokia.Music.Features.Types.Dialog;
    using Nokia.Music.Navigation;
    using Nokia.Music.Types;
    using Nokia.Music.ViewModels.FTU;
    using Nokia.Music.ViewModels.Taste;
    using System;
    using System.Threading.Tasks;
    using System.Windows.Input;

    /// <summary>
    /// The Play Me ViewModel
    /// </summary>
    public class PlayMeViewModel : BaseViewModel
    {
        private readonly IInitiatePlayback _initiatePlaybackModel;
        private bool _hasTasteProfile;
        private IErrorDisplayer _errorService;
        private ITasteProfile _tasteProfile;

        /// <summary>
        /// Gets the navigation page name for analytics
        /// </summary>
        /// <value>The name of the navigation page.</value>
        public override Music.Features.UserHistory.Schema.NavigationPage NavigationPageName
        {
            get { return Music.Features.UserHistory.Schema.NavigationPage.PlayMe; }
        }

        /// <summary>
        /// Gets the favourites view model.
        /// </summary>
        public IFavouritesViewModel FavouritesVm { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="PlayMeViewModel"/> class.
        /// </summary>
        public PlayMeViewModel(
            IInitiatePlayback initiatePlaybackModel,
            IFavouritesViewModel favouritesViewModel,
            IErrorDisplayer errorService,
            ITasteProfile tasteProfile)
        {
            this._initiatePlaybackModel = initiatePlaybackModel;
            this.FavouritesVm = favouritesViewModel;
            this._errorService = errorService;
            this._tasteProfile = tasteProfile;
            // Stays true until the first resume has initialised favourites and read the taste
            // profile.
            IsLoading = true;
        }

        /// <summary>
        /// Gets a value indicating whether this instance has taste profile.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance has taste profile; otherwise, <c>false</c>.
        /// </value>
        public bool HasTasteProfile
        {
            get { return _hasTasteProfile; }
            private set { SetProperty(ref _hasTasteProfile, value); }
        }

        /// <summary>
        /// Gets the genre selection view command.
        /// </summary>
        public ICommand GenreSelectorNavigateCommand
        {
            get
            {
                // A new command is built on each read, so bindings that read this once keep one
                // instance.
                return new MvxCommand(() =>
                    {
                        // The network check happens at execution time, not when the command is
                        // bound, so the choice follows the current connection.
                        if (DeviceDetails.IsNetworkAvailable)
                        {
                            ShowViewModel<GenreSelectionViewModel>();
                        }
                        else
                        {
                            // "PMVM1" identifies this call site in the error shown to the user.
                            _errorService.ShowGarvaToError(ErrorState.ServiceIssue, "PMVM1");
                        }
                    });
            }
        }

        /// <summary>
        /// Gets the play me command.
        /// </summary>
        public IAsyncMusicCommand PlayMeCommand
        {
            get
            {
                return new AsyncCommand(async () =>
                {
                    // The completion callback is empty; nothing on this page reacts to the result
                    // of playing.
                    await this._initiatePlaybackModel.PlayMe(result => { });
                });
            }
        }

        /// <summary>
        /// Gets the take me offline command.
        /// </summary>
        public IAsyncMusicCommand TakePlayMeOfflineCommand
        {
            get
            {
                return new AsyncCommand(
                     async () =>
                    {
                        // Once the offline flow reports a message box result, of any kind, this
                        // page closes itself.
                        await this._initiatePlaybackModel.OfflinePlayMe(this.OnOfflinePlayMeCallback);
                    });
            }
        }

        /// <summary>
        /// Initialises this instance.
        /// </summary>
        public void Init()
        {
            // Read again on resume, since the profile may change while another page is shown.
            HasTasteProfile = this._tasteProfile.HasProfile;
        }

        /// <summary>
        /// Favourites load before the loading flag clears, so the page never shows as loaded with
        /// favourites still loading.
        /// </summary>
        public override async Task ResumeHookAsync(bool suppressNavigation = false)
        {
            await FavouritesVm.InitialiseAsync();
            HasTasteProfile = this._tasteProfile.HasProfile;
            IsLoading = false;
            await base.ResumeHookAsync(suppressNavigation);
        }

        /// <summary>
        /// Pauses favourites before the base pause, the reverse of the resume order.
        /// </summary>
        public override void PauseHook()
        {
            this.FavouritesVm.Pause();
            base.PauseHook();
        }

        private void OnOfflinePlayMeCallback(MessageBoxResult result)
        {
            this.Close(this);
        }
    }
}

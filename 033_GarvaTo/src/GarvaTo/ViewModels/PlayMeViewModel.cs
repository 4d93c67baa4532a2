/*
 * Drives the PlayMe screen: it starts online or offline PlayMe playback through the playback
 * initiator, tracks whether the user has a taste profile, and opens genre selection only when a
 * network is available. IsLoading is set in the constructor and cleared once resume has
 * initialised the favourites view model. Resume subscribes to the taste profile's created and
 * updated events and re-reads HasProfile; pause unsubscribes, pauses favourites, and calls the
 * base last.
 */
using GarvaTo.Features.Types.Dialog;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using GarvaTo.Commands;
using GarvaTo.Features;
using GarvaTo.Features.Errors;
using GarvaTo.Features.UserHistory.Schema;
using GarvaTo.Navigation;
using GarvaTo.ViewModels.Taste;
using Cirrious.MvvmCross.ViewModels;
using GarvaTo.Features.Player;
using GarvaTo.Features.Account.Taste;

namespace GarvaTo.ViewModels
{
    public class PlayMeViewModel : BaseViewModel
    {
        private readonly IInitiatePlayback _initiatePlaybackModel;
        private bool _hasTasteProfile;
        public override NavigationPage NavigationPageName { get { return NavigationPage.PlayMe; } }

        private GarvaTo.Features.Errors.IMessageBoxDisplayer _messageBoxService;
        private ITasteProfile _tasteProfile;
        public IFavouritesViewModel FavouritesVm { get; private set; }

        public PlayMeViewModel(
            IInitiatePlayback initiatePlaybackModel, IFavouritesViewModel favouritesViewModel,
            GarvaTo.Features.Errors.IMessageBoxDisplayer messageBoxService, ITasteProfile tasteProfile)
        {
            _initiatePlaybackModel = initiatePlaybackModel;
            FavouritesVm = favouritesViewModel;
            _messageBoxService = messageBoxService;
            _tasteProfile = tasteProfile;

            // Stays true until ResumeHookAsync finishes initialising favourites and reading the
            // taste profile.
            IsLoading = true;
        }

        public bool HasTasteProfile
        {
            get { return _hasTasteProfile; }
            private set { SetProperty(ref _hasTasteProfile, value, "HasTasteProfile"); }
        }

        public System.Windows.Input.ICommand GenreSelectorNavigateCommand
        {
            get
            { return new MvxCommand(GoToGenreSelection); }
        }

        public IAsyncMusicCommand PlayMeCommand
        {
            get
            {
                return new AsyncCommand(async () =>
                {
                    // The playback result passed to the callback is ignored; the command completes
                    // when PlayMe's task completes.
                    await _initiatePlaybackModel.PlayMe((result) =>
                    {
                        // do nothing
                    });
                });
            }
        }

        public IAsyncMusicCommand TakePlayMeOfflineCommand
        {
            get
            {
                return new AsyncCommand(async () =>
                {
                    await _initiatePlaybackModel.OfflinePlayMe((result) =>
                    {
                        // Closes this screen once the offline callback runs, whatever result it
                        // receives.
                        Close(this);
                    });
                });
            }
        }

        public void Init()
        {
            // Reads the profile flag early so bindings have a value before resume re-reads it.
            HasTasteProfile = _tasteProfile.HasProfile;
        }

        public async override Task ResumeHookAsync(bool suppressNavigation = false)
        {
            // Favourites are initialised before the flags are updated, and the base resume runs
            // last, after the event handlers are attached.
            await FavouritesVm.InitialiseAsync();
            HasTasteProfile = _tasteProfile.HasProfile;
            IsLoading = false;
            _tasteProfile.TasteProfileCreated += TasteProfileCreatedOrUpdated;
            _tasteProfile.TasteProfileUpdated += TasteProfileCreatedOrUpdated;

            await base.ResumeHookAsync(suppressNavigation);
        }

        public override void PauseHook()
        {
            FavouritesVm.Pause();
            _tasteProfile.TasteProfileCreated -= TasteProfileCreatedOrUpdated;
            _tasteProfile.TasteProfileUpdated -= TasteProfileCreatedOrUpdated;
            base.PauseHook();
        }

        /// <summary>
        /// Both the created and updated events share this handler, which re-reads HasProfile rather
        /// than trusting the event arguments.
        /// </summary>
        private void TasteProfileCreatedOrUpdated(object sender, EventArgs e)
        {
            HasTasteProfile = _tasteProfile.HasProfile;
        }

        private void GoToGenreSelection()
        {
            if (DeviceDetails.IsNetworkAvailable)
            {
                ShowViewModel<FTU.GenreSelectionViewModel>();
            }
            else
            {
                // Without a network an error is shown through the message box service with an
                // identifying code string, and no navigation happens.
                _messageBoxService.ShowGarvaToError(ErrorState.NetworkNotAvailable, "PMVM1");
            }
        }
    }
}

namespace Nokia.Music.ViewModels.Radio
{
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading.Tasks;
    using Nokia.Music.Commands;
    using Nokia.Music.Features.Errors;
    using Nokia.Music.Features.Player;
    using Nokia.Music.Features.RadioData;
    using Nokia.Music.Features.UserHistory.Schema;
    using Nokia.Music.Features.Utilities.Logging;
    using Nokia.Music.Navigation;
    using Nokia.Music.Private.Settings;
    using Nokia.Music.Types;

    /// <summary>
    /// The viewModel behind create a mix home page
    /// </summary>
    public class CreateAMixHomeViewModel : BaseViewModel
    {
        /// <summary>
        /// Caps how many created mixes the home page lists; it is passed straight to
        /// FetchRecentArtistMixes.
        /// </summary>
        private const int MaxRecentMixes = 6;
        private readonly IMusicDataContext musicDataContext;
        private readonly IInitiatePlayback initiatePlayback;
        private IMusicCommand<Mix> deleteRecentMixCommand;
        private IAsyncMusicCommand<Mix> offlineMixCommand;
        private IAsyncMusicCommand<Mix> playMixCommand;
        private ObservableCollection<Mix> recentMixes;
        private IErrorDisplayer errorService;

        /// <summary>
        /// Initializes a new instance of the CreateAMixHomeViewModel class.
        /// </summary>
        /// <param name="musicDataContext">
        /// user data context
        /// </param>
        /// <param name="initiatePlayback">
        /// The playback initiator.
        /// </param>
        /// <param name="errorService">
        /// The error Service object.
        /// </param>
        public CreateAMixHomeViewModel(IMusicDataContext musicDataContext, IInitiatePlayback initiatePlayback, IErrorDisplayer errorService)
        {
            this.musicDataContext = musicDataContext;
            this.initiatePlayback = initiatePlayback;
            // Starts with an empty list rather than null so NavigationPageName and
            // UpdateRecentMixesList can read Count and enumerate before the first load.
            this.RecentMixes = new ObservableCollection<Mix>();
            this.errorService = errorService;
            // Loading stays true from construction until the first resume has fetched the list.
            this.IsLoading = true;
        }

        /// <summary>
        /// Gets the NavigationPageName
        /// </summary>
        public override NavigationPage NavigationPageName
        {
            get
            {
                // The page name depends on whether any mixes are shown, so it can differ before
                // and after the list loads.
                return this.RecentMixes.Count > 0
                    ? NavigationPage.CreateAMixHomeWithMixesList
                    : NavigationPage.CreateAMixHome;
            }
        }
        
        /// <summary>
        /// Used when the application is being resumed, or activated.
        /// </summary>
        /// <param name="suppressNavigation">Indicates if this ViewModel has already been navigated to previously.</param>
        /// <returns>A task that can be awaited that will complete used when the application is being resumed, or activated.</returns>
        public override async Task ResumeHookAsync(bool suppressNavigation = false)
        {
            // IsLoading is only cleared after the list update finishes; if either awaited call
            // throws, it stays true.
            this.IsLoading = true;
            await base.ResumeHookAsync(suppressNavigation);
            await this.UpdateRecentMixesList();
            this.IsLoading = false;
        }

        /// <summary>
        /// Gets the create new Mix navigate command.
        /// </summary>
        public IMusicCommand CreateNewMixNavigateCommand
        {
            get
            {
                return this.CreateAnalyticsCommand(this.OnCreateNewMixNavigateCommand, NavigationControl.CreateAMix, true);
            }
        }

        /// <summary>
        /// The OnCreateNewMixNavigate handler.
        /// </summary>
        private void OnCreateNewMixNavigateCommand()
        {
            // Creating a mix needs the network, so without it an error is shown and no navigation
            // happens.
            if (DeviceDetails.IsNetworkAvailable)
            {
                this.ShowViewModel<CreateAMixViewModel>();
            }
            else
            {
                this.errorService.ShowGarvaToError(ErrorState.LimitedConnectivity, "CAMHVM1");      
            }
        }

        /// <summary>
        /// Gets the command to delete a recently played mix.
        /// </summary>
        public IMusicCommand<Mix> DeleteRecentMixCommand
        {
            get
            {
                // Created once and then reused, so bindings always get the same command instance.
                if (this.deleteRecentMixCommand == null)
                {
                    this.deleteRecentMixCommand =
                        this.CreateAnalyticsCommand<Mix>(this.DoDeleteRecentMixCommand, NavigationControl.DeleteCreatedMix);
                }

                return this.deleteRecentMixCommand;
            }
        }

        /// <summary>
        /// Gets the command to make a recent Mix offline available
        /// asynchronously.
        /// </summary>
        public IAsyncMusicCommand<Mix> OfflineRecentMixCommand
        {
            get
            {
                if (this.offlineMixCommand == null)
                {
                    this.offlineMixCommand = new AsyncCommand<Mix>(this.DoOfflineMixCommandAsync);
                }

                return this.offlineMixCommand;
            }
        }

        /// <summary>
        /// Gets the command to play a recent Mix asynchronously.
        /// </summary>
        public IAsyncMusicCommand<Mix> PlayRecentMixCommand
        {
            get
            {
                if (this.playMixCommand == null)
                {
                    this.playMixCommand = new AsyncCommand<Mix>(this.DoPlayMixCommandAsync);
                }

                return this.playMixCommand;
            }
        }

        /// <summary>
        /// Gets or sets a list of the recently played artist mixes.
        /// </summary>
        public ObservableCollection<Mix> RecentMixes
        {
            get
            {
                return this.recentMixes;
            }

            set
            {
                this.SetProperty(ref this.recentMixes, value);
            }
        }

        private void DoDeleteRecentMixCommand(Mix mix)
        {
            this.musicDataContext.RemoveCreatedStation(mix);
            // The list is reloaded on a pool thread and not awaited, so the removal shows up
            // later; any failure of the reload is not observed here.
            Task.Run(async () => await this.UpdateRecentMixesList());
        }

        private async Task DoOfflineMixCommandAsync(Mix mix)
        {
            // The download is registered with analytics before the offline request starts, so it
            // is counted even if OfflineMix fails.
            Logger.Info(this, "Take mix offline: {0}", mix.Name);
            this.DownloadAnalyticsCollector.RegisterDownload(mix, this.NavigationAnalyticsCollector.CurrentNavigationAnalytics());
            await this.initiatePlayback.OfflineMix(mix);
        }

        private async Task DoPlayMixCommandAsync(Mix mix)
        {
            await this.initiatePlayback.PlayMix(mix);
        }

        /// <summary>
        /// Reloads the recent mix list if necessary
        /// </summary>
        /// <returns>An async task.</returns>        
        private async Task UpdateRecentMixesList()
        {
            // Fetched on a pool thread; ToList forces the query there rather than on the caller's
            // thread.
            var newMixes = await Task.Run(() => this.musicDataContext.FetchRecentArtistMixes(MaxRecentMixes).ToList());
            var oldMixes = this.RecentMixes.ToList();
            // Mixes are compared by Name only, so a mix whose other fields changed but whose name
            // did not will not trigger a refresh.
            bool hasDeletedMixes = oldMixes.Select(x => x.Name).Except(newMixes.Select(y => y.Name)).Any();
            bool hasNewMixes = newMixes.Select(x => x.Name).Except(oldMixes.Select(y => y.Name)).Any();
            bool requiresRefresh = hasDeletedMixes || hasNewMixes;

            // An empty old list always takes the new results, even when the new list is empty too.
            if (oldMixes.Count == 0 || requiresRefresh)
            {
                // The collection is replaced rather than edited in place, so SetProperty raises a
                // change for RecentMixes and bindings rebind to the whole list.
                this.RecentMixes = new ObservableCollection<Mix>(newMixes);
            }
        }
    }
}

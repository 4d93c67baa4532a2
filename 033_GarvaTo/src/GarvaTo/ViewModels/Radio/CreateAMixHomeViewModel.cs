namespace GarvaTo.ViewModels.Radio
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading.Tasks;
    using Cirrious.CrossCore;
    using GarvaTo.Commands;
    using GarvaTo.Features;
    using GarvaTo.Features.Download;
    using GarvaTo.Features.Errors;
    using GarvaTo.Features.Extensions;
    using GarvaTo.Features.Mixes;
    using GarvaTo.Features.Offline;
    using GarvaTo.Features.Offline.Types;
    using GarvaTo.Features.Player;
    using GarvaTo.Features.RadioData;
    using GarvaTo.Features.Types.Dialog;
    using GarvaTo.Features.Types.Radio;
    using GarvaTo.Features.Utilities.Logging;
    using GarvaTo.Features.UserHistory.Schema;
    using GarvaTo.Navigation;
    using Nokia.Music.Private.Settings;
    using Nokia.Music.Types;

    /// <summary>
    /// View model for the Create Radio home page
    /// Implements the <see cref="BaseViewModel" />.
    /// </summary>
    public class CreateAMixHomeViewModel : BaseViewModel
    {
        /// <summary>
        /// The maximum number of recent mixes.
        /// </summary>
        private const int MaxRecentMixes = 6;

        /// <summary>
        /// The music data context
        /// </summary>
        private readonly IMusicDataContext _musicDataContext;

        /// <summary>
        /// The _initiatePlayback
        /// </summary>
        private readonly IInitiatePlayback _initiatePlayback;

        /// <summary>
        /// The _delete recent mix command
        /// </summary>
        private IMusicCommand<MixWrapper<Mix>> _deleteRecentMixCommand;

        /// <summary>
        /// The _offline mix command
        /// </summary>
        private IAsyncMusicCommand<MixWrapper<Mix>> _offlineMixCommand;

        /// <summary>
        /// The _offline mix inline command
        /// </summary>
        private IAsyncMusicCommand<MixWrapper<Mix>> _offlineMixInlineCommand;

        /// <summary>
        /// The _play mix command
        /// </summary>
        private IAsyncMusicCommand<MixWrapper<Mix>> _playMixCommand;

        /// <summary>
        /// The _recent mixes
        /// </summary>
        private ObservableCollection<MixWrapper<Mix>> _recentMixes;

        /// <summary>
        /// The message box displayer
        /// </summary>
        private IMessageBoxDisplayer _messageBoxService;

        /// <summary>
        /// The artist mix image manager
        /// </summary>
        private IArtistMixImageManager _artistMixImageManager;

        /// <summary>
        /// The offline mixes model manager
        /// </summary>
        private IOfflineMixesModel _offlineMixesModel;

        /// <summary>
        /// Initializes a new instance of the <see cref="CreateAMixHomeViewModel" /> class.
        /// </summary>
        /// <param name="musicDataContext">The music data context.</param>
        /// <param name="initiatePlayback">The initiate playback.</param>
        /// <param name="messageBoxService"> The message box service.</param>
        /// <param name="artistMixImageManager">The artist mix image manager.</param>
        /// <param name="offlineMixesModel">The offline mixes model.</param>
        public CreateAMixHomeViewModel(IMusicDataContext musicDataContext, IInitiatePlayback initiatePlayback,
            IMessageBoxDisplayer messageBoxService, IArtistMixImageManager artistMixImageManager, IOfflineMixesModel offlineMixesModel)
        {
            this._musicDataContext = musicDataContext;
            this._initiatePlayback = initiatePlayback;
            // Starts empty so the first UpdateRecentMixesList always replaces it with history.
            this.RecentMixes = new ObservableCollection<MixWrapper<Mix>>();
            this._messageBoxService = messageBoxService;
            // The page shows as loading until the first resume has filled the list.
            this.IsLoading = true;
            this._artistMixImageManager = artistMixImageManager;
            this._offlineMixesModel = offlineMixesModel;
        }

        /// <summary>
        /// Gets the name of the navigation page.
        /// </summary>
        /// <value>
        /// The name of the navigation page.
        /// </value>
        public override NavigationPage NavigationPageName
        {
            get
            {
                // Update analytics based on whether we have recent history
                return this.RecentMixes.Count > 0 ? NavigationPage.CreateAMixPageWithHistory : NavigationPage.CreateAMixPageNoHistory;
            }
        }

        /// <summary>
        /// Gets a value indicating whether mini player display is supported within this view model.
        /// </summary>
        protected override bool SupportsMiniPlayer
        {
            get { return true; }
        }

        /// <summary>
        /// Resumes the hook asynchronous.
        /// </summary>
        /// <param name="suppressNavigation">If set to <c>true</c> supress navigation analytics.</param>
        public override async Task ResumeHookAsync(bool suppressNavigation = false)
        {
            // Need to update offline mix thumbs
            _offlineMixesModel.StatusCalculated += OnDownloadStatusCalculated;
            _offlineMixesModel.ProgressCalculated += OnDownloadProgressCalculated;

            IsLoading = true;

            // The list is built only after the base resume completes; IsLoading stays true for the
            // whole time.
            await base.ResumeHookAsync(suppressNavigation);
            await UpdateRecentMixesList();
            IsLoading = false;
        }

        /// <summary>
        /// Pauses the hook.
        /// </summary>
        public override void PauseHook()
        {
            base.PauseHook();

            _offlineMixesModel.StatusCalculated -= OnDownloadStatusCalculated;
            _offlineMixesModel.ProgressCalculated -= OnDownloadProgressCalculated;
        }

        /// <summary>
        /// Called when download status changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="OfflineEventArgs"/> instance containing the event data.</param>
        private void OnDownloadStatusCalculated(object sender, OfflineEventArgs e)
        {
            UpdateDownload(e);
        }

        /// <summary>
        /// Called when download progress changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="OfflineEventArgs"/> instance containing the event data.</param>
        private void OnDownloadProgressCalculated(object sender, OfflineEventArgs e)
        {
            UpdateDownload(e);
        }

        /// <summary>
        /// Updates the download for the recent mix.
        /// </summary>
        /// <param name="e">The <see cref="OfflineEventArgs"/> instance containing the event data.</param>
        private void UpdateDownload(OfflineEventArgs e)
        {
            if ((e.OfflineMix != null) && (e.OfflineMix.Mix != null))
            {
                // Events for mixes not on this page are ignored; equivalence is used rather than
                // reference equality because the offline model holds its own Mix instances.
                var mix = RecentMixes?.FirstOrDefault(x => x.Item != null && x.Item.IsEquivalent(e.OfflineMix.Mix));
                if (mix != null)
                {
                    // Status and progress are posted to the UI thread because these events may
                    // arrive on a background thread.
                    Dispatcher.ToUiLazy(() =>
                    {
                        mix.DownloadStatus = e.OfflineMix.DownloadStatus;
                    });

                    Dispatcher.ToUiLazy(() =>
                    {
                        mix.DownloadProgress = e.OfflineMix.DownloadProgress;
                    });
                }
            }
        }

        /// <summary>
        /// Update queued mixIds list
        /// </summary>
        private void UpdateOfflineMixes()
        {
            // Copies the current state of every known offline mix onto the matching recent-mix
            // wrapper.
            foreach (var offlineMix in _offlineMixesModel.OfflineMixes)
            {
                if (offlineMix.Mix != null)
                {
                    var mix = RecentMixes?.FirstOrDefault(x => x.Item != null && x.Item.IsEquivalent(offlineMix.Mix));
                    if (mix != null)
                    {
                        Dispatcher.ToUiLazy(() =>
                        {
                            mix.DownloadStatus = offlineMix.DownloadStatus;
                        });

                        Dispatcher.ToUiLazy(() =>
                        {
                            mix.DownloadProgress = offlineMix.DownloadProgress;
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Gets the create a new mix navigate command.
        /// </summary>
        /// <value>
        /// The create a new mix navigate command.
        /// </value>
        public IMusicCommand CreateNewMixNavigateCommand
        {
            get
            {
                return this.CreateAnalyticsCommand(this.OnCreateNewMixNavigateCommand, NavigationControl.ButtonNewMix, true);
            }
        }

        /// <summary>
        /// Called when [create new mix navigate command].
        /// </summary>
        private void OnCreateNewMixNavigateCommand()
        {
            // Mix creation needs the network; offline, an error is shown instead of navigating.
            if (DeviceDetails.IsNetworkAvailable)
            {
                this.ShowViewModel<CreateAMixViewModel>();
            }
            else
            {
                this._messageBoxService.ShowGarvaToError(ErrorState.NoNetwork, "CAMHVM1");
            }
        }

        /// <summary>
        /// Gets the delete recent mix command.
        /// </summary>
        /// <value>
        /// The delete recent mix command.
        /// </value>
        public IMusicCommand<MixWrapper<Mix>> DeleteRecentMixCommand
        {
            get
            {
                this._deleteRecentMixCommand = this._deleteRecentMixCommand ?? this.CreateAnalyticsCommand<MixWrapper<Mix>>(this.DoDeleteRecentMixCommand, NavigationControl.ButtonDeleteMix, false);
                return this._deleteRecentMixCommand;
            }
        }

        /// <summary>
        /// Gets the offline recent mix command.
        /// </summary>
        /// <value>
        /// The offline recent mix command.
        /// </value>
        public IAsyncMusicCommand<MixWrapper<Mix>> OfflineRecentMixCommand
        {
            get
            {
                this._offlineMixCommand = this._offlineMixCommand ?? new AsyncCommand<MixWrapper<Mix>>(this.DoOfflineMixCommandAsync);
                return this._offlineMixCommand;
            }
        }

        /// <summary>
        /// Gets the offline recent mix inline command.
        /// </summary>
        /// <value>
        /// The offline recent mix inline command.
        /// </value>
        public IAsyncMusicCommand<MixWrapper<Mix>> OfflineRecentMixInlineCommand
        {
            get
            {
                this._offlineMixInlineCommand = this._offlineMixInlineCommand ?? new AsyncCommand<MixWrapper<Mix>>(this.DoOfflineRecentMixInlineCommandAsync);
                return this._offlineMixInlineCommand;
            }
        }

        /// <summary>
        /// Gets the play history mix command.
        /// </summary>
        /// <value>
        /// The play history mix command.
        /// </value>
        public IAsyncMusicCommand<MixWrapper<Mix>> PlayRecentMixCommand
        {
            get
            {
                this._playMixCommand = this._playMixCommand ?? new AsyncCommand<MixWrapper<Mix>>(this.DoPlayMixCommandAsync);
                return this._playMixCommand;
            }
        }

        /// <summary>
        /// Gets or sets the recent mixes.
        /// </summary>
        /// <value>The recent mixes.</value>
        public ObservableCollection<MixWrapper<Mix>> RecentMixes
        {
            get
            {
                return this._recentMixes;
            }

            set
            {
                this.SetProperty(ref this._recentMixes, value);
            }
        }

        /// <summary>
        /// Does the delete recent mix command.
        /// </summary>
        /// <param name="wrapper">The wrapper.</param>
        private void DoDeleteRecentMixCommand(MixWrapper<Mix> wrapper)
        {
            // The station and its now-unused artwork are removed first; the refresh then runs on a
            // background task without being awaited, so the command returns before the list
            // changes.
            _musicDataContext.RemoveCreatedStation(wrapper.Item);
            this._artistMixImageManager.RemoveUnusedMixArtworkFiles(wrapper.Item.GetServiceId());
            Task.Run(async () => await this.UpdateRecentMixesList());
        }

        /// <summary>
        /// Does the offline mix command asynchronous.
        /// </summary>
        /// <param name="wrapper">The wrapper.</param>
        private async Task DoOfflineMixCommandAsync(MixWrapper<Mix> wrapper)
        {
            // The full command passes true to navigate after queuing; the inline variant passes
            // false and keeps the user on this page.
            await DoOfflineMix(wrapper, true);
        }

        /// <summary>
        /// Does the offline recent mix inline command asynchronous.
        /// </summary>
        /// <param name="wrapper">The wrapper.</param>
        private async Task DoOfflineRecentMixInlineCommandAsync(MixWrapper<Mix> wrapper)
        {
            await DoOfflineMix(wrapper, false);
        }

        /// <summary>
        /// Does the offline mix.
        /// </summary>
        /// <param name="wrapper">The wrapper.</param>
        /// <param name="navigate">if set to <c>true</c> [navigate].</param>
        /// <returns>
        /// A <see cref="Task" /> representing the asynchronous operation.
        /// </returns>
        private async Task DoOfflineMix(MixWrapper<Mix> wrapper, bool navigate)
        {
            Logger.Info(this, "Take mix offline: {0}", wrapper.Item.Name);
            // Marked as queued right away for visible feedback, but only when not already
            // downloading and the offline limit leaves room.
            if (wrapper.DownloadStatus == DownloadStatus.None && !_offlineMixesModel.HasReachedOfflineLimit)
            {
                wrapper.DownloadStatus = DownloadStatus.Queued;
            }

            // Registered with the current navigation context before the download starts, so
            // analytics records where it came from.
            DownloadAnalyticsCollector.RegisterDownload(wrapper.Item, NavigationAnalyticsCollector.CurrentNavigationAnalytics());
            var success = await _initiatePlayback.OfflineMix(wrapper.Item, navigate);

            // If it did not succeed we must set the download status back to DownloadStatus.None
            if (!success)
            {
                wrapper.DownloadStatus = DownloadStatus.None;
            }
        }

        /// <summary>
        /// Does the play mix command asynchronous.
        /// </summary>
        /// <param name="wrapper">The wrapper.</param>
        private async Task DoPlayMixCommandAsync(MixWrapper<Mix> wrapper)
        {
            await this._initiatePlayback.PlayMix(wrapper.Item);
        }

        /// <summary>
        /// Updates the recent mixes list.
        /// </summary>
        /// <returns>A <see cref="Task"/> representing the asynchronous operation.</returns>
        private async Task UpdateRecentMixesList()
        {
            // Fetched off the calling thread; at most MaxRecentMixes entries come back.
            List<Mix> history = await Task.Run(() => _musicDataContext.FetchRecentArtistMixes(MaxRecentMixes).ToList());

            // determine if current list needs updating
            var recentMixes = this.RecentMixes.ToList();
            // The list counts as changed when either side holds a name the other lacks; matching
            // is by name only, so a reordered or same-named list is kept and no new collection is
            // raised.
            var mixChanged = history.Select(x => x.Name).Except(recentMixes.Select(x => x.Item.Name)).Any() ||
                             recentMixes.Select(y => y.Item.Name).Except(history.Select(y => y.Name)).Any();

            // Mixes present in both lists keep their wrapper (and its download state) but take the
            // fresh thumbnail addresses from history.
            var joined = from recentMix in recentMixes
                         join historyMix in history on recentMix.Item.Name equals historyMix.Name
                         select new { recentMix, historyMix };

            foreach (var pair in joined)
            {
                var recentMix = pair.recentMix;
                var historyMix = pair.historyMix;

                recentMix.Item.Thumb200Uri = historyMix.Thumb200Uri;
                recentMix.Item.Thumb320Uri = historyMix.Thumb320Uri;
            }

            // An empty list is always replaced, so the first resume after construction fills it
            // even when history is also empty.
            if (recentMixes.Count == 0 || mixChanged)
            {
                // Replacing the collection instead of editing it raises one property change, and
                // the new wrappers start without any download state.
                RecentMixes = new ObservableCollection<MixWrapper<Mix>>(history.Wrap());
            }

            // Runs against whichever collection is now current, so newly built wrappers also get
            // the completed-download icon.
            UpdateOfflinedRecentMixesIcon(RecentMixes);
        }

        /// <summary>
        /// Updates offlined recent mixes with UI icon.
        /// </summary>
        /// <param name="recentMixes">The recentMixes.</param>
        private void UpdateOfflinedRecentMixesIcon(ObservableCollection<MixWrapper<Mix>> recentMixes)
        {
            // we cannot use history artist mixes here because that source list is different to recent mixes source
            foreach (var mix in recentMixes)
            {
                // Only completed downloads are marked here; partial ones get their state from the
                // offline model's events.
                var data = _musicDataContext.FetchOfflineMixData(mix.Item);
                if (data != null && data.IsComplete)
                {
                    Dispatcher.ToUiLazy(() =>
                    {
                        mix.DownloadStatus = DownloadStatus.Complete;
                    });
                }
            }
        }
    }
}

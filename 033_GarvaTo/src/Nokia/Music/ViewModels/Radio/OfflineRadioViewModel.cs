/*
 * Backs a page that lists downloaded radio mixes and lets the user play, refresh or delete each
 * one. The mix collection belongs to the injected offline mixes model. This view model only turns
 * that collection's changes into property notifications and sends user actions to the model. Mixes
 * in an error or expired state open dialogs, and their buttons lead back into the same refresh and
 * delete paths that the commands use directly. A delete or a completed refresh clears
 * SelectedOfflineMix, and every page resume asks the model to clear finished downloads.
 */
namespace Nokia.Music.ViewModels.Radio
{
    using Features;
    using Features.ClientSpecific;
    using Features.Download;
    using Features.Errors;
    using Features.Offline;
    using Features.Player;
    using Features.Types.Dialog;
    using Features.Types.Radio;
    using Features.UserHistory.Schema;
    using Nokia.Music.Commands;
    using Nokia.Music.Navigation;
    using Nokia.Music.Strings;
    using Nokia.Music.Types;
    using System;
    using System.Collections.ObjectModel;
    using System.Threading.Tasks;

    public sealed class OfflineRadioViewModel : BaseViewModel
    {
        private readonly IInitiatePlayback _initiatePlayback;

        private readonly IOfflineMixesModel _offlineMixesModel;

        private IMusicCommand<OfflineMix> _deleteMixCommand;

        private IAsyncMusicCommand<OfflineMix> _playOfflineMixCommand;

        private IAsyncMusicCommand<OfflineMix> _refreshMixCommand;

        private IMusicCommand<OfflineMix> _errorMixCommand;

        private IMusicCommand<OfflineMix> _expiredMixCommand;
        
        /// <summary>
        /// The mix the page currently has selected; DeleteMix and the end of
        /// DoRefreshMixCommandAsync reset it to null.
        /// </summary>
        private OfflineMix _selectedOfflineMix;

        public override NavigationPage NavigationPageName
        {
            get
            {
                return NavigationPage.OfflineRadio;
            }
        }

        public OfflineRadioViewModel(IOfflineMixesModel offlineMixesModel, IInitiatePlayback initiatePlayback)
        {
            _offlineMixesModel = offlineMixesModel;
            // The handler is attached once, to the collection instance present at construction, so
            // a collection the model swaps in later is not observed here.
            if (_offlineMixesModel != null && _offlineMixesModel.OfflineMixes != null)
            {
                _offlineMixesModel.OfflineMixes.CollectionChanged += delegate(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs args)
                {
                    // Any add, remove or reset raises both names, so bindings to the list and to
                    // its count refresh together.
                    RaisePropertyChanged("OfflineMixes");
                    RaisePropertyChanged("OfflineMixesCount");
                };
            }
            _initiatePlayback = initiatePlayback;
        }

        public override async Task ResumeHookAsync(bool suppressNavigation = false)
        {
            await base.ResumeHookAsync(suppressNavigation);
            // Runs only after the base resume has finished, so finished downloads are cleared on
            // every return to the page.
            ClearFinishedDownloads();
        }

        public void ClearFinishedDownloads()
        {
            _offlineMixesModel.ClearFinishedDownloads();
        }

        public IMusicCommand<OfflineMix> DeleteMixCommand
        {
            get
            {
                // Built on first read and cached, so every binding gets the same instance; it
                // calls DoDeleteMixCommand with its default needToShowDialog of true, so a direct
                // delete always asks for confirmation first.
                _deleteMixCommand = _deleteMixCommand ?? CreateAnalyticsCommand<OfflineMix>(x => DoDeleteMixCommand(x), NavigationControl.DeleteMix, false);
                return _deleteMixCommand;
            }
        }

        public IMusicCommand LearnMoreNavigateCommand
        {
            get
            {
                // Unlike the other commands, this one is not cached, so every read builds a new
                // command object.
                return CreateAnalyticsCommand(() =>
                {
                    ShowViewModel<OfflineRadioHelpViewModel>();
                }, NavigationControl.OfflineRadioLearnMoreTap, true);
            }
        }
        
        public ObservableCollection<OfflineMix> OfflineMixes
        {
            get
            {
                // A null model collection gives a fresh empty collection on each read; items added
                // to that copy never reach the model.
                if (_offlineMixesModel.OfflineMixes == null)
                    return new ObservableCollection<OfflineMix>();
                else
                    return _offlineMixesModel.OfflineMixes;
            }
        }

        public int OfflineMixesCount
        {
            get
            {
                // Reads the model's collection directly, without the empty fallback used by
                // OfflineMixes, so a null collection here raises NullReferenceException.
                return _offlineMixesModel.OfflineMixes.Count;
            }
        }

        public OfflineMix SelectedOfflineMix
        {
            get
            {
                return _selectedOfflineMix;
            }
            set
            {
                SetProperty(ref _selectedOfflineMix, value);
            }
        }

        public IAsyncMusicCommand<OfflineMix> PlayOfflineMixCommand
        {
            get
            {
                // Cached like the delete command but created as a plain AsyncCommand, with no
                // analytics wrapper around it.
                _playOfflineMixCommand = _playOfflineMixCommand ?? new AsyncCommand<OfflineMix>(DoPlayOfflineMixCommandAsync);
                return _playOfflineMixCommand;
            }
        }

        public IAsyncMusicCommand<OfflineMix> RefreshMixCommand
        {
            get
            {
                _refreshMixCommand = _refreshMixCommand ?? new AsyncCommand<OfflineMix>(DoRefreshMixCommandAsync);
                return _refreshMixCommand;
            }
        }

        public IMusicCommand<OfflineMix> ErrorMixCommand
        {
            get
            {
                _errorMixCommand = _errorMixCommand ?? new Command<OfflineMix>(DoErrorMixCommand);
                return _errorMixCommand;
            }
        }

        public IMusicCommand<OfflineMix> ExpiredMixCommand
        {
            get
            {
                _expiredMixCommand = _expiredMixCommand ?? new Command<OfflineMix>(DoExpiredMixCommand);
                return _expiredMixCommand;
            }
        }

        private void DoErrorMixCommand(OfflineMix mix)
        {
            // Title, body and sub-page name are all derived from the mix's DownloadStatus, so each
            // failure kind gets its own wording and analytics page.
            ErrorService.ShowDialog(new MessageBoxInfo()
            {
                MessageTitle = mix.DownloadStatus.ToErrorTitle(),
                MessageBody = new string[] { mix.DownloadStatus.ToErrorBody() },
                PositiveButtonLabel = Translation.C_RefreshButton,
                PositiveButtonAction = async result =>
                {
                    await DoRefreshMixCommandAsync(mix);
                },
                NegativeButtonLabel = Translation.C_DeleteButton,
                NegativeButtonAction = result =>
                {
                    // Passes false because this error dialog already serves as the confirmation,
                    // so no second delete prompt appears.
                    DoDeleteMixCommand(mix, false);
                },
                SubPageName = mix.DownloadStatus.ToNavigationSubPage(),
                PositiveNavigationControl = NavigationControl.RefreshMixFromError,
                NegativeNavigationControl = NavigationControl.DeleteMix,
                StayOnCurrentPage = true
            });
        }

        private void DoExpiredMixCommand(OfflineMix mix)
        {
            // Uses fixed refresh-required texts instead of status-derived ones, but offers the
            // same refresh and delete outcomes as the error dialog.
            ErrorService.ShowDialog(new MessageBoxInfo()
            {
                MessageTitle = Translation.C_OfflineRefreshRequiredTitle,
                MessageBody = new string[] { Translation.C_OfflineRefreshRequiredBody },
                PositiveButtonLabel = Translation.C_RefreshButton,
                PositiveButtonAction = async result =>
                {
                    await DoRefreshMixCommandAsync(mix);
                },
                NegativeButtonLabel = Translation.C_DeleteButton,
                NegativeButtonAction = result =>
                {
                    DoDeleteMixCommand(mix, false);
                },
                SubPageName = NavigationSubPage.OfflineMixExpiredDialog,
                PositiveNavigationControl = NavigationControl.RefreshMixFromError,
                NegativeNavigationControl = NavigationControl.DeleteMix,
                StayOnCurrentPage = true
            });
        }
        
        private void DoDeleteMixCommand(OfflineMix mix, bool needToShowDialog = true)
        {
            if (needToShowDialog)
            {
                ErrorService.ShowDialog(new MessageBoxInfo()
                {
                    MessageTitle = Translation.C_DeleteOfflineMixConfirmationTitle,
                    MessageBody = new string[] { Translation.C_DeleteOfflineMixConfirmationBody },
                    PositiveButtonLabel = Translation.C_DeleteButton,
                    PositiveButtonAction = (result) => { DeleteMix(mix); },
                    NegativeButtonLabel = Translation.C_CancelButton,
                    NegativeButtonAction = (result) => { },
                    SubPageName = NavigationSubPage.OfflineDeleteDialog,
                    PositiveNavigationControl = NavigationControl.DeleteMix,
                    NegativeNavigationControl = NavigationControl.Cancel,
                    StayOnCurrentPage = true
                });
            }
            else
            {
                DeleteMix(mix);
            }
        }

        private void DeleteMix(OfflineMix mix)
        {
            // The selection is cleared before the model removes the mix, so the page no longer
            // points at the item being deleted.
            SelectedOfflineMix = null;
            // The model deletes by the inner Mix, not by the OfflineMix wrapper the view binds to.
            _offlineMixesModel.DeleteOfflineMix(mix.Mix);
        }

        private async Task DoPlayOfflineMixCommandAsync(OfflineMix mix)
        {
            // Playback starts only for a completely downloaded mix; any other status makes the
            // command do nothing, with no message.
            switch (mix.DownloadStatus)
            {
                case DownloadStatus.Complete:
                    await _initiatePlayback.PlayMix(mix.Mix);
                    break;
            }
        }

        private async Task DoRefreshMixCommandAsync(OfflineMix mix)
        {
            // On a cellular connection the refresh is refused with the not-connected error and the
            // code "ORVM1"; any other connection type goes ahead with the download.
            if (DeviceDetails.NetworkConnectionType == ConnectionType.Cellular)
            {
                ErrorService.ShowGarvaToError(ErrorState.NotConnected, "ORVM1");
            }
            else
            {
                var tcs = new TaskCompletionSource<bool>();                
                // Task.Run with an async lambda returns a task that completes only when the lambda
                // does, so this await covers both the analytics registration and the whole
                // refresh. If RefreshMix throws, the exception comes out here, tcs is never
                // awaited and the selection is not cleared.
                await Task.Run(async () =>
                {
                    DownloadAnalyticsCollector.RegisterDownload(mix.Mix, NavigationAnalyticsCollector.CurrentNavigationAnalytics());
                    // ConfigureAwait(false) lets the rest of the lambda, including setting tcs,
                    // run without returning to the caller's context.
                    await _offlineMixesModel.RefreshMix(mix.Mix).ConfigureAwait(false);
                    tcs.SetResult(true);
                });

                // By this point tcs has already been set inside the lambda, so this await finishes
                // at once.
                await tcs.Task;
            }

            // Reached after the cellular error as well as after a successful refresh, so the
            // selection is cleared in both cases.
            SelectedOfflineMix = null;
        }
    }
}

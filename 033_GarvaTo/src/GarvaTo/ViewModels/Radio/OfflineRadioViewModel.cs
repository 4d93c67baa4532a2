/*
 * Backs the offline radio page that lists downloaded mixes held by the offline mixes model. On
 * resume it initialises that model and then clears finished downloads. Changes to the model's
 * collection are relayed as property changes for OfflineMixes and OfflineMixesCount. Mixes whose
 * download is complete or expired can be played. Error and expired mixes open a dialog that offers
 * refresh or delete, and deleting from the list asks for confirmation first. Refreshing an
 * unfinished mix turns into a delete prompt, and refreshing with no network connection shows an
 * error instead.
 */
using GarvaTo.Commands;
using GarvaTo.Features;
using GarvaTo.Features.Errors;
using GarvaTo.Features.Offline;
using GarvaTo.Features.Types.Dialog;
using GarvaTo.Navigation;
using GarvaTo.Strings;
using GarvaTo.Features.Types.Radio;
using System;
using GarvaTo.Features.UserHistory.Schema;
using GarvaTo.Features.Download;
using GarvaTo.Features.Extensions;
using GarvaTo.Features.Analytics;
using GarvaTo.ViewModels.Radio;
using System.Threading.Tasks;
using GarvaTo.Features.ClientSpecific;
using Nokia.Music.Private.Types;
using GarvaTo.Features.Player;
using Nokia.Music.Types;

namespace GarvaTo.ViewModels.Radio
{
    public sealed class OfflineRadioViewModel : BaseViewModel
    {
        private readonly IInitiatePlayback _initiatePlayback;
        private readonly IOfflineMixesModel _offlineMixesModel;
        private IMusicCommand<OfflineMix> _deleteMixCommand;
        private IAsyncMusicCommand<OfflineMix> _playOfflineMixCommand;
        private IAsyncMusicCommand<OfflineMix> _refreshMixCommand;
        private IMusicCommand<OfflineMix> _errorMixCommand;
        private IMusicCommand<OfflineMix> _expiredMixCommand;
        private OfflineMix _selectedOfflineMix;

        public override NavigationPage NavigationPageName
        {
            get
            {
                return NavigationPage.OfflineRadio;
            }
        }

        protected override bool SupportsMiniPlayer
        {
            get
            {
                return true;
            }
        }

        public OfflineRadioViewModel(IOfflineMixesModel offlineMixesModel, IInitiatePlayback initiatePlayback)
        {
            _offlineMixesModel = offlineMixesModel;

            if (_offlineMixesModel != null && _offlineMixesModel.OfflineMixes != null)
            {
                // The handler is attached only if the model and its collection exist at
                // construction. If the model later swaps in a new collection, the handler stays on
                // the old one.
                _offlineMixesModel.OfflineMixes.CollectionChanged += (sender, args) =>
                    {
                        RaisePropertyChanged("OfflineMixes");
                        RaisePropertyChanged("OfflineMixesCount");
                    };
            }

            _initiatePlayback = initiatePlayback;
        }

        public override async Task ResumeHookAsync(bool suppressNavigation = false)
        {
            // Base resume runs first here, and the model is initialised only after it completes.
            await base.ResumeHookAsync(suppressNavigation);
            // The stored offline mixes are loaded (once) before the page shows them.
            await _offlineMixesModel.InitialiseAsync();
            // This runs after initialisation, so finished downloads in the newly loaded list are
            // the ones cleared.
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
                // Deleting from the list goes through the analytics wrapper, tagged as the delete
                // button, and always shows the confirmation dialog.
                _deleteMixCommand = _deleteMixCommand ?? this.CreateAnalyticsCommand<OfflineMix>(x => DoDeleteMixCommand(x, needToShowDialog: true), NavigationControl.DeleteOfflineMixButton, false);

                return _deleteMixCommand;
            }
        }

        public IMusicCommand LearnMoreNavigateCommand
        {
            get
            {
                // Unlike the other commands, this one is built anew on every get rather than
                // cached.
                return CreateAnalyticsCommand(() => ShowViewModel<OfflineRadioHelpViewModel>(), NavigationControl.OfflineRadioLearnMoreButton, true);
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<OfflineMix> OfflineMixes
        {
            get
            {
                // When the model's collection is null, each read returns a fresh empty collection,
                // so later additions to it are never seen by bindings.
                return _offlineMixesModel.OfflineMixes ?? new System.Collections.ObjectModel.ObservableCollection<OfflineMix>();
            }
        }

        public int OfflineMixesCount
        {
            get
            {
                // The count is read straight from the model's collection and is re-raised together
                // with OfflineMixes on every collection change.
                return _offlineMixesModel.OfflineMixes.Count;
            }
        }

        /// <summary>
        /// Get or set the selected offline mix.
        /// </summary>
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
            // Title, body and analytics sub-page are all derived from the mix's download status.
            // Both buttons act directly: refresh, or delete without a second confirmation.
            MessageBoxService.ShowDialog(new MessageBoxInfo
                {
                    MessageTitle = mix.DownloadStatus.ToErrorTitle(),
                    MessageBody = new[] { mix.DownloadStatus.ToErrorBody() },
                    PositiveButtonLabel = Translation.C_RefreshButton,
                    PositiveButtonAction = async result => await DoRefreshMixCommandAsync(mix),
                    NegativeButtonLabel = Translation.C_DeleteButton,
                    NegativeButtonAction = result => DoDeleteMixCommand(mix, false),
                    SubPageName = mix.DownloadStatus.ToNavigationSubPage(),
                    PositiveNavigationControl = NavigationControl.MessageBoxRefreshOfflineMixButton,
                    NegativeNavigationControl = NavigationControl.DeleteOfflineMixButton,
                    StayOnCurrentPage = true
                });
        }

        private void DoExpiredMixCommand(OfflineMix mix)
        {
            // This dialog has the same buttons as the error dialog, but uses fixed
            // refresh-required text and the ExpiredMix sub-page.
            MessageBoxService.ShowDialog(new MessageBoxInfo
                {
                    MessageTitle = Translation.C_OfflineRefreshRequiredTitle,
                    MessageBody = new[] { Translation.C_OfflineRefreshRequiredBody },
                    PositiveButtonLabel = Translation.C_RefreshButton,
                    PositiveButtonAction = async result => await DoRefreshMixCommandAsync(mix),
                    NegativeButtonLabel = Translation.C_DeleteButton,
                    NegativeButtonAction = result => DoDeleteMixCommand(mix, false),
                    SubPageName = NavigationSubPage.ExpiredMix,
                    PositiveNavigationControl = NavigationControl.MessageBoxRefreshOfflineMixButton,
                    NegativeNavigationControl = NavigationControl.DeleteOfflineMixButton,
                    StayOnCurrentPage = true
                });
        }

        private void DoDeleteMixCommand(OfflineMix mix, bool needToShowDialog = true)
        {
            if (needToShowDialog)
            {
                // Only the positive button deletes. The negative button's empty action just closes
                // the dialog.
                MessageBoxService.ShowDialog(new MessageBoxInfo
                    {
                        MessageTitle = Translation.C_DeleteOfflineMixConfirmationTitle,
                        MessageBody = new[] { Translation.C_DeleteOfflineMixConfirmationBody },
                        PositiveButtonLabel = Translation.C_DeleteButton,
                        PositiveButtonAction = result => DeleteMix(mix),
                        NegativeButtonLabel = Translation.C_CancelButton,
                        NegativeButtonAction = result => { },
                        SubPageName = NavigationSubPage.OfflineMixDelete,
                        PositiveNavigationControl = NavigationControl.DeleteOfflineMixButton,
                        NegativeNavigationControl = NavigationControl.SkipButton,
                        StayOnCurrentPage = true,
                    });
            }
            else
            {
                DeleteMix(mix);
            }
        }

        private void DeleteMix(OfflineMix mix)
        {
            // The selection is cleared before removal so the page does not keep a reference to a
            // deleted item.
            SelectedOfflineMix = null;

            // The model deletes by the wrapped Mix, not by the OfflineMix entry.
            _offlineMixesModel.DeleteOfflineMix(mix.Mix);
        }

        private async Task DoPlayOfflineMixCommandAsync(OfflineMix mix)
        {
            // Complete and Expired mixes play from their stored Mix. Refresh and any other status
            // fall through without any action.
            switch (mix.DownloadStatus)
            {
                case DownloadStatus.Complete:
                case DownloadStatus.Expired:
                    await _initiatePlayback.PlayMix(mix.Mix, null);
                    break;

                case DownloadStatus.Refresh:
                    break;
            }
        }

        private async Task DoRefreshMixCommandAsync(OfflineMix mix)
        {
            // An unfinished mix is not refreshed. DoDeleteMixCommand runs with its default, so the
            // user gets the delete confirmation instead, and the selection is left unchanged.
            if (!mix.IsFinished())
            {
                DoDeleteMixCommand(mix);
                return;
            }

            if (DeviceDetails.NetworkConnectionType == ConnectionType.None)
            {
                // With no network connection, an error dialog tagged "ORVM1" is shown, and
                // execution still continues to clear the selection.
                MessageBoxService.ShowGarvaToError(ErrorState.NoTracksAvailableDueToOffline, "ORVM1");
            }
            else
            {
                var tcs = new TaskCompletionSource<bool>();

                // The analytics call and the refresh run on a thread-pool thread, and
                // ConfigureAwait(false) keeps the continuation off the captured context. If
                // RefreshMix throws, SetResult is never reached, but the task from Task.Run faults
                // and the exception surfaces at this await.
                await Task.Run(async () =>
                {
                    DownloadAnalyticsCollector.RegisterDownload(mix.Mix, NavigationAnalyticsCollector.CurrentNavigationAnalytics());
                    await _offlineMixesModel.RefreshMix(mix.Mix).ConfigureAwait(false);
                    tcs.SetResult(true);
                });

                await tcs.Task;
            }

            // The selection is cleared after a refresh or after the offline error, but not on the
            // early delete return.
            SelectedOfflineMix = null;
        }
    }
}

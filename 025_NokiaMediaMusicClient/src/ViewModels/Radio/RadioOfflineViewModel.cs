/*
 * Keeps an observable list of downloaded radio stations in step with the OfflineRadio source from
 * the base class, and offers commands to play, refresh, pin and delete them. NavigatedToHook
 * subscribes to OfflineRadio's StationError, StationRemoved and StationChanged events, and
 * NavigatedFromHook unsubscribes them, so the two hooks must stay paired. While subscribed, the
 * event handlers marshal list changes onto the UI thread through ApplicationDispatcher. Each
 * deletion first shows a two-button confirmation message box, and its callback acts only when the
 * first button is chosen. On leaving the page, every entry's download reference and progress
 * message are cleared.
 */
namespace Nokia.Media.MusicClient.ViewModels.Radio
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using Nokia.Music.Features;
    using Nokia.Music.Features.Account;
    using Nokia.Music.Features.Utilities.Collections;
    using Nokia.Media.AudioAgent.Core;
    using Nokia.Media.AudioAgent.Core.Debugging;
    using Nokia.Media.MusicClient.Models.Account;
    using Nokia.Media.MusicClient.Models.InitiatePlayback;
    using Nokia.Media.MusicClient.Models.Radio;
    using Nokia.Media.MusicClient.Models.Radio.LiveTile;
    using Nokia.Media.MusicClient.Models.Radio.Offline;
    using Nokia.Media.MusicClient.Models.CommonFeatures;
    using Nokia.Media.MusicClient.Models.Radio.PlayMe;
    using Nokia.Media.MusicClient.Models.Premium;
    using Nokia.Utilities;
    using Nokia.Utilities.Phone;
    using Nokia.Utilities.Phone.Input;
    using Nokia.Music.Types;
    using Translations = Nokia.Media.MusicClient.Translations;

    /// <summary>
    /// This view model is an entity which represents the "Offline stations" page.
    /// </summary>
    public sealed class RadioOfflineViewModel : RadioViewModelBase
    {
        /// <summary>
        /// Supplies OfflineLimit, which ShowWarningIfOverLimit compares with the number of listed
        /// stations.
        /// </summary>
        private readonly IUserEntitlements _userEntitlements;
        private readonly IPremiumLimitsMessager _premiumLimitsMessage;

        /// <summary>
        /// Base view model setup
        /// </summary>
        public RadioOfflineViewModel(IUserEntitlements userEntitlements, IPremiumLimitsMessager premiumLimitsMessage)
        {
            this._userEntitlements = userEntitlements;
            this._premiumLimitsMessage = premiumLimitsMessage;
            // Commands typed on RadioOfflineViewModelEntry receive the bound entry as their
            // parameter, and the handlers use its members directly, so a command parameter is
            // expected.
            this.DeleteOfflineStationCommand = new DelegateCommand<RadioOfflineViewModelEntry>(OnDeleteOfflineStationCommand);
            this.DeleteAllOfflineStationsCommand = new DelegateCommand(OnDeleteAllOfflineStationsCommand);
            this.RefreshOfflineStationCommand = new DelegateCommand<RadioOfflineViewModelEntry>(OnRefreshOfflineStationCommand);
            this.PlayRadioStationCommand = new DelegateCommand<RadioOfflineViewModelEntry>(OnPlayRadioStationCommand);
            this.PinToStartCommand = new DelegateCommand<RadioOfflineViewModelEntry>(OnPinToStartCommand);

            // Created once here and later refilled in place with ReplaceWith, so bindings to this
            // collection stay attached across rebuilds.
            this.OfflineRadioStations = new OptimisedObservableCollection<RadioOfflineViewModelEntry>();
            this.SettingsCommand = new DelegateCommand(NavigateToSettingsPage);
        }

        /// <summary>
        /// Gets the play me tile model.
        /// </summary>
        [Inject]
        public IPlayMeTileModel PlayMeTileModel { protected get; set; }

        /// <summary>
        /// Gets or sets the radio tile model.
        /// </summary>
        [Inject]
        public IRadioTileModel RadioTileModel { private get; set; }

        /// <summary>
        /// Gets or sets the feature injection.
        /// </summary>
        [Inject]
        public IFeatureInjection FeatureInjection { private get; set; }

        /// <summary>
        /// Gets the command to delete all offline radio stations.
        /// </summary>
        public ICommand DeleteAllOfflineStationsCommand { get; private set; }

        /// <summary>
        /// Gets or sets the command to delete an offline radio station.
        /// </summary>
        public ICommand DeleteOfflineStationCommand { get; private set; }

        /// <summary>
        /// Gets the offline radio stations.
        /// </summary>
        public OptimisedObservableCollection<RadioOfflineViewModelEntry> OfflineRadioStations { get; private set; }

        /// <summary>
        /// Gets or sets the command to pin a station of the QuickMixes to the start screen.
        /// </summary>
        public ICommand PinToStartCommand { get; private set; }

        /// <summary>
        /// Gets the command which refreshes an offline station.
        /// </summary>
        public ICommand RefreshOfflineStationCommand { get; private set; }

        /// <summary>
        /// Gets the command which navigates to settings page
        /// </summary>
        public ICommand SettingsCommand { get; private set; }

        /// <summary>
        /// The navigate from event handler.
        /// </summary>
        protected override void NavigatedFromHook()
        {
            // Removes exactly the three handlers NavigatedToHook added; without this, returning to
            // the page would add second subscriptions, and each event would then be handled twice.
            base.NavigatedFromHook();
            this.OfflineRadio.StationError -= OnStationError;
            this.OfflineRadio.StationRemoved -= OnStationRemoved;
            this.OfflineRadio.StationChanged -= OnStationChanged;

            NullifyDownloads();
        }

        /// <summary>
        /// The navigate to event handler.
        /// </summary>
        protected override void NavigatedToHook()
        {
            base.NavigatedToHook();
            this.OfflineRadio.StationError += OnStationError;
            this.OfflineRadio.StationRemoved += OnStationRemoved;
            this.OfflineRadio.StationChanged += OnStationChanged;

            // Rebuilds the list on every arrival, with the most recently refreshed station first,
            // because changes made while the page was away were not tracked. ToList takes a
            // snapshot of the source before the replacement.
            this.OfflineRadioStations.ReplaceWith(this.OfflineRadio.OfflineStations.OrderByDescending(x => x.LastRefreshed).ToList());
        }

        /// <summary>
        /// Check whether user should be shown limit reached.
        /// </summary>
        public async Task ShowWarningIfOverLimit()
        {
            // The sign-in check runs first, and && means the count comparison happens only if it
            // succeeds. Because of ConfigureAwait(false), the message may be raised off the UI
            // thread. With an OfflineLimit of 5, six stations show the message and exactly five do
            // not.
            if (await this.FeatureInjection.AccountInstance.ToStateAsync(AccountStateRequirement.SilentSignIn).ConfigureAwait(false)
                && this.OfflineRadioStations.Count > this._userEntitlements.OfflineLimit)
            {
                this._premiumLimitsMessage.ShowStationLimitReached();
            }
        }

        private void DeleteAllOfflineStationMessageBoxCallback(IAsyncResult result)
        {
            // The value is compared with the button index. Index 0 is Delete in the array built by
            // OnDeleteAllOfflineStationsCommand, so Cancel (1) or a null result leaves every
            // station in place.
            int? deleteAllOfflineStations = MessageBox.EndShow(result);
            if (deleteAllOfflineStations == 0)
            {
                this.OfflineRadio.DeleteAll();
            }
        }

        private void DeleteOfflineStationMessageBoxCallback(IAsyncResult result)
        {
            int? deleteOfflineStation = MessageBox.EndShow(result);
            // The entry passed as state to BeginShow comes back here. If it is missing or of
            // another type, the deletion is skipped.
            var radioStationEntry = result.AsyncState as RadioOfflineViewModelEntry;
            if (deleteOfflineStation == 0 && radioStationEntry != null)
            {
                // OfflineRadioStations is not edited here. The displayed list changes only in the
                // StationRemoved and StationChanged handlers.
                this.OfflineRadio.Delete(radioStationEntry.Station);
            }
        }

        private void NavigateToSettingsPage()
        {
            Navigation.NavigateTo("/Pages/Settings/AutoRefreshSettings.xaml");
        }

        /// <summary>
        /// Called when navigating from the view to non-download view (to avoid memory leak)
        /// </summary>
        private void NullifyDownloads()
        {
            // Clearing Download stops each entry from keeping a download object after the page is
            // left. The entries themselves stay in the list until the next NavigatedToHook
            // rebuilds it.
            foreach (RadioOfflineViewModelEntry entry in this.OfflineRadioStations)
            {
                entry.Download = null;
                entry.ClearProgressMessage();
            }
        }

        private void OnDeleteAllOfflineStationsCommand()
        {
            // The order of this button array decides the index the callback tests: Delete is 0 and
            // Cancel is 1.
            MessageBox.BeginShow(
                Translations.Resource.DeleteAllOfflineRadioStationTitle,
                Translations.Resource.DeleteAllOfflineRadioStationMessage,
                new[] { Translations.Resource.DeleteOfflineRadioStationDeleteButton, Translations.Resource.DeleteOfflineRadioStationCancelButton },
                0,
                DeleteAllOfflineStationMessageBoxCallback);
        }

        private void OnDeleteOfflineStationCommand(RadioOfflineViewModelEntry radioStationEntry)
        {
            MessageBox.BeginShow(
                Translations.Resource.DeleteOfflineRadioStationTitle,
                Translations.Resource.DeleteOfflineRadioStationMessage,
                new[] { Translations.Resource.DeleteOfflineRadioStationDeleteButton, Translations.Resource.DeleteOfflineRadioStationCancelButton },
                0,
                DeleteOfflineStationMessageBoxCallback,
                radioStationEntry);
        }

        private void OnPinToStartCommand(RadioOfflineViewModelEntry radioStationEntry)
        {
            // PlayMe entries are pinned through the PlayMe tile model without passing a station;
            // every other entry pins its own Station through the radio tile model.
            if (radioStationEntry.IsPlayMe)
            {
                PlayMeTileModel.Pin(true);
            }
            else
            {
                this.RadioTileModel.Pin(radioStationEntry.Station);
            }
        }

        private void OnPlayRadioStationCommand(RadioOfflineViewModelEntry radioStationEntry)
        {
            // An expired station still goes to playback, as does one whose mix is sufficiently
            // downloaded. Otherwise, a station with an active download opens the download manager,
            // and if neither case holds, the tap does nothing.
            if (radioStationEntry.IsExpired || radioStationEntry.IsMixSufficientlyDownloaded)
            {
                RadioDebug.WriteLine(DebugPlayState.VmSelected, this.GetType());
                InitiatePlaybackModel.Play(radioStationEntry.Station, HistorySettings.RecordAccurately);
            }
            else if (radioStationEntry.Download != null)
            {
                Navigation.NavigateTo("/Pages/DownloadManager/DownloadManager.xaml");
            }
        }

        private void OnRefreshOfflineStationCommand(RadioOfflineViewModelEntry radioStationEntry)
        {
            // The refresh runs through PerformOnlineOperation, with GenericNetworkUnavailableError
            // passed as the fallback. IsRefreshing is set before RefreshAsync is awaited and is
            // not reset in this method.
            DeviceNetworkInformation.PerformOnlineOperation(
                async delegate
                {
                    radioStationEntry.IsRefreshing = true;
                    await this.OfflineRadio.RefreshAsync(radioStationEntry.Station);
                },
                GenericNetworkUnavailableError);
        }

        private void OnStationChanged(object sender, Mix changedMix)
        {
            // Looks for the changed mix in the source collection, matching with PrivateEquals.
            RadioOfflineViewModelEntry changedEntry = this.OfflineRadio.OfflineStations.FirstOrDefault(entry => entry.Station.PrivateEquals(changedMix));
            if (changedEntry != null)
            {
                // Swaps the displayed entry for the source's entry. The three UiDispatch calls are
                // issued in order, so the re-sort follows the swap and puts the newest
                // LastRefreshed first. If the source has the station but the list does not, only
                // the re-sort runs.
                RadioOfflineViewModelEntry removeEntry = this.OfflineRadioStations.FirstOrDefault(entry => entry.Station.PrivateEquals(changedMix));
                if (removeEntry != null)
                {
                    ApplicationDispatcher.UiDispatch(() => this.OfflineRadioStations.Remove(removeEntry));
                    ApplicationDispatcher.UiDispatch(() => this.OfflineRadioStations.Add(changedEntry));
                }
                ApplicationDispatcher.UiDispatch(
                    () => this.OfflineRadioStations.ReplaceWith(this.OfflineRadioStations.OrderByDescending(x => x.LastRefreshed).ToList()));
            }
            else
            {
                // The source no longer holds the mix, so the whole list is rebuilt from the source
                // in LastRefreshed order.
                ApplicationDispatcher.UiDispatch(
                    () => this.OfflineRadioStations.ReplaceWith(this.OfflineRadio.OfflineStations.OrderByDescending(x => x.LastRefreshed).ToList()));
            }
        }

        private void OnStationError(object sender, RadioInstanceErrorEventArgs e)
        {
            string[] buttonsStreamingRestricted;
            switch (e.RadioError)
            {
                case RadioError.StreamingRestricted:
                    buttonsStreamingRestricted = new[] { Translations.Resource.MessageBoxOkButton };

                    // The message box is dispatched to the UI thread because the event may arrive
                    // on another thread. Only StreamingRestricted and NoStream show a message box
                    // from this class; the other cases call base-class helpers.
                    this.ApplicationDispatcher.UiDispatch(delegate
                    {
                        MessageBox.BeginShow(
                            Translations.Resource.RadioThrottlingMessageTitle,
                            Translations.Resource.RadioThrottlingMessageBody,
                            buttonsStreamingRestricted);
                    });
                    break;
                case RadioError.NetworkUnavailable:
                    GenericLimitedNetworkErrorGoBack();
                    break;
                case RadioError.DeviceOffline:
                    GenericNetworkUnavailableErrorGoBack();
                    break;
                case RadioError.NoStream:
                    ShowStationUnavailableMessage();
                    break;
                // Any RadioError value not listed above falls through to the generic service
                // error.
                default:
                    GenericServiceError();
                    break;
            }
        }

        private void ShowStationUnavailableMessage()
        {
            this.ApplicationDispatcher.UiDispatch(delegate
            {
                var buttons = new[] { Translations.Resource.MessageBoxOkButton };

                MessageBox.BeginShow(
                    Translations.Resource.RadioNoLongerAvailableMessageTitle,
                    Translations.Resource.RadioNoLongerAvailableMessageBody,
                    buttons);
            });
        }

        private void OnStationRemoved(object sender, RadioInstanceEventArgs radioInstanceEventArgs)
        {
            // Matches the removed instance with PrivateEquals. If no displayed entry matches, the
            // list is rebuilt from the source rather than left unchanged.
            RadioOfflineViewModelEntry removedEntry = this.OfflineRadioStations.FirstOrDefault(entry => entry.Station.PrivateEquals(radioInstanceEventArgs.RadioInstance));
            if (removedEntry != null)
            {
                this.ApplicationDispatcher.UiDispatch(() => this.OfflineRadioStations.Remove(removedEntry));
            }
            else
            {
                this.ApplicationDispatcher.UiDispatch(() => this.OfflineRadioStations.ReplaceWith(this.OfflineRadio.OfflineStations.OrderByDescending(x => x.LastRefreshed).ToList()));
            }
        }
    }
}

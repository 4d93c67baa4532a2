/*
 * Backs the radio mixes page: on each navigation it loads category groups, genre groups and
 * featured stations from the music API and turns featured stations into entries that carry offline
 * and parental-advisory state. A load is skipped while one is running, while offline, or when
 * categories are already loaded for the current territory. Results are applied through
 * ApplicationDispatcher.UiDispatch, replacing all three collections on success and clearing them
 * on failure. Offline radio events keep the featured entries' offline flags in step, and commands
 * play, pin, add offline or open a group's drilldown.
 */
using System;
using Nokia.Music.Features.Extensions;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Nokia.Media.AudioAgent.Core.Models.Logging;
using Nokia.Media.MusicClient.ViewModels;
using Nokia.Media.AudioAgent.Core.Extensions;
using Nokia.Media.MusicClient.Models.Account;
using Nokia.Media.MusicClient.Models.CommonFeatures;
using Nokia.Media.MusicClient.Models.InitiatePlayback;
using Nokia.Media.MusicClient.Models.Radio.LiveTile;
using Nokia.Media.MusicClient.Models.Radio.Offline;
using Nokia.Music;
using Nokia.Music.Features.Account;
using Nokia.Music.Features.Utilities.Collections;
using Nokia.Music.Private.Views;
using Nokia.Utilities;
using Nokia.Music.Types;
using Nokia.Utilities.Phone.Application;
using Nokia.Utilities.Phone.Input;
using Nokia.Utilities.Phone.Notification;
using Nokia.Media.AudioAgent.Core.Debugging;
using Nokia.Media.MusicClient.Translations;

namespace Nokia.Media.MusicClient.ViewModels.Radio
{
    /// <summary>
    /// Both the constructor arguments and the [Inject] properties must be set before navigation,
    /// since the load and the commands use both.
    /// </summary>
    public sealed class RadioMixesViewModel : RadioViewModelBase
    {
        private readonly IMusicClientLogger _clientLogger;

        private bool _isMixGroupsCommandInProgress;
        /// <summary>
        /// Territory of the last successful load, compared with ApplicationCulture.Territory to
        /// decide whether a reload is needed.
        /// </summary>
        private string _loadedTerritory;
        private bool _musicServiceError;
        private ISignInManager _signInManager;
        private IOfflineRadio _offlineRadio;

        public RadioMixesViewModel(IMusicClientLogger clientLogger, ISignInManager signInManager)
        {
            _clientLogger = clientLogger;
            _signInManager = signInManager;
            FeaturedRadioStations = new OptimisedObservableCollection<RadioDrilldownViewModelEntry>();
            RadioStationCategories = new OptimisedObservableCollection<MixGroup>();
            RadioStationGenres = new OptimisedObservableCollection<MixGroup>();

            RadioStationGroupNavigateCommand = new DelegateCommand<MixGroup>(OnRadioStationGroupNavigateCommand);
            PlayRadioStationCommand = new DelegateCommand<RadioDrilldownViewModelEntry>(OnPlayRadioStationCommand);
            PinToStartCommand = new DelegateCommand<RadioDrilldownViewModelEntry>(OnPinToStartCommand);
            AddOfflineStationCommand = new DelegateCommandAsync<RadioDrilldownViewModelEntry>(OnAddOfflineStationCommand);
        }

        #region IViewModel Injectables

        [Inject]
        public IFeatureInjection FeatureInjection { private get; set; }

        [Inject]
        public IOfflineRadio OfflineRadio
        {
            private get { return _offlineRadio; }
            // Only the first value set is kept, so the StationAdded and StationRemoved handlers
            // are subscribed once; later assignments are ignored.
            set
            {
                if (_offlineRadio == null)
                {
                    _offlineRadio = value;
                    _offlineRadio.StationAdded += OnStationAdded;
                    _offlineRadio.StationRemoved += OnStationRemoved;
                }
            }
        }

        [Inject]
        public Models.Radio.LiveTile.IRadioTileModel RadioTileModel { private get; set; }

        [Inject]
        public Models.Environment.IStoreSettings StoreSettings { private get; set; }

        #endregion

        public ICommand AddOfflineStationCommand { get; private set; }

        public OptimisedObservableCollection<RadioDrilldownViewModelEntry> FeaturedRadioStations { get; private set; }

        public bool IsMixGroupsCommandInProgress
        {
            get { return _isMixGroupsCommandInProgress; }
            private set { SetProperty(ref _isMixGroupsCommandInProgress, value, "IsMixGroupsCommandInProgress"); }
        }

        public ICommand PinToStartCommand { get; private set; }

        public OptimisedObservableCollection<MixGroup> RadioStationCategories { get; private set; }
        public OptimisedObservableCollection<MixGroup> RadioStationGenres { get; private set; }

        public ICommand RadioStationGroupNavigateCommand { get; private set; }

        public bool ShowNetworkError
        {
            // True only when all three collections are empty and there is no network, so a page
            // that still shows cached groups while offline shows no error.
            get
            {
                return !RadioStationGenres.Any() &&
                       !RadioStationCategories.Any() &&
                       !FeaturedRadioStations.Any() &&
                       !DeviceNetworkInformation.IsNetworkAvailable;
            }
        }

        protected override void NavigatedToHook()
        {
            base.NavigatedToHook();
            InitiatePlaybackModel.PreBootRadioIfPossible();
            // The returned task is not awaited, so navigation finishes at once and the load runs
            // in the background.
            UpdateMixGroupsIfNeededAsync().ConfigureAwait(false);
        }

        private IEnumerable<RadioDrilldownViewModelEntry> CreateEntries(IEnumerable<Mix> radioStations)
        {
            // Select is lazy, so the offline lookup and the ParentalAdvisory change run only when
            // the result is enumerated, here inside ReplaceWith on the dispatched callback. Each
            // Mix is changed in place.
            return radioStations.Select(radioStation =>
            {
                Mix offlineInstance;
                // offlineInstance receives the stored offline copy and is kept on the entry along
                // with the flag.
                bool isOffline = OfflineRadio.Exists(radioStation, out offlineInstance);
                // The station keeps its parental advisory flag only when the store configuration
                // also enables it. When StoreSettings.Configuration is not loaded, the station's
                // own flag is kept, as the load path also tolerates a missing configuration.
                radioStation.ParentalAdvisory = (StoreSettings.Configuration == null || StoreSettings.Configuration.ParentalAdvisory) && radioStation.ParentalAdvisory;
                return new RadioDrilldownViewModelEntry(ApplicationDispatcher, radioStation) { IsOffline = isOffline, OfflineInstance = offlineInstance };
            });
        }

        private async Task OnAddOfflineStationCommand(RadioDrilldownViewModelEntry entry)
        {
            // The entry is marked offline and the offline page opened only when AddStation reports
            // success; on false nothing changes.
            if (await OfflineRadio.AddStation(entry.Parent))
            {
                entry.IsOffline = true;
                Navigation.NavigateTo("/Pages/Radio/RadioOffline.xaml");
            }
        }

        private void OnPinToStartCommand(RadioDrilldownViewModelEntry radioStationEntry)
        {
            RadioTileModel.Pin(radioStationEntry.Parent);
        }

        private void OnPlayRadioStationCommand(RadioDrilldownViewModelEntry radioStationEntry)
        {
            // Restricted stations never start playback; a message box with a single OK button is
            // shown instead.
            if (radioStationEntry.Parent.StreamingRestricted)
            {
                MessageBox.BeginShow(
                    Resource.RadioThrottlingMessageTitle,
                    Resource.RadioThrottlingMessageBody,
                    new List<string> { Resource.MessageBoxOkButton },
                    0,
                    OnGenericServiceErrorOk,
                    null);
            }
            else
            {
                // The play action and the network-unavailable handler are both handed to
                // PerformOnlineOperation, which picks between them.
                DeviceNetworkInformation.PerformOnlineOperation(
                    () =>
                        {
                            RadioDebug.WriteLine(DebugPlayState.Play, GetType());
                            InitiatePlaybackModel.Play(radioStationEntry.Parent, HistorySettings.RecordAccurately);
                        },
                    LogAndRaiseGenericNetworkUnavailableErrorGoBackClose);
            }
        }

        private void OnRadioStationGroupNavigateCommand(MixGroup item)
        {
            // Id and name go into the drilldown page's query string as categoryId and
            // categoryName.
            Navigation.NavigateTo(
                "/Pages/Radio/RadioDrilldown.xaml?categoryId={0}&categoryName={1}", item.Id, item.Name);
        }

        private void OnStationAdded(object sender, RadioInstanceEventArgs e)
        {
            // Only featured entries are looked up; if the added station is not among them nothing
            // is updated.
            RadioStationViewModelEntryDecorator offlineRecentRadioStation = FeaturedRadioStations.FindMatchingEntry(e.RadioInstance);
            if (offlineRecentRadioStation != null)
            {
                ApplicationDispatcher.UiDispatch(
                    () =>
                        {
                            offlineRecentRadioStation.IsOffline = true;
                            offlineRecentRadioStation.OfflineInstance = e.RadioInstance;
                        });
            }
        }

        private void OnStationRemoved(object sender, RadioInstanceEventArgs e)
        {
            RadioStationViewModelEntryDecorator offlinedRecentRadioStation = FeaturedRadioStations.FindMatchingEntry(e.RadioInstance);
            if (offlinedRecentRadioStation != null)
            {
                // Only the flag is cleared; OfflineInstance keeps its last value.
                ApplicationDispatcher.UiDispatch(() => offlinedRecentRadioStation.IsOffline = false);
            }
        }

        private async Task UpdateMixGroupsIfNeededAsync()
        {
            // Example: categories loaded with _loadedTerritory "GB" and the culture territory
            // still "GB" returns early; after the territory changes the groups load again.
            if (IsMixGroupsCommandInProgress ||
                !DeviceNetworkInformation.IsNetworkAvailable ||
                (RadioStationCategories.Count > 0 && _loadedTerritory == ApplicationCulture.Territory))
            {
                return;
            }

            // The flag is reset in the finally block, so a thrown exception does not block later
            // loads.
            IsMixGroupsCommandInProgress = true;
            try
            {
                var garvaToView = new GarvaToView();
                // Without a loaded store configuration the request is sent without Exclusivity and
                // Overrides, and the gap is only logged.
                if (this.StoreSettings.Configuration != null)
                {
                    garvaToView.Exclusivity = this.StoreSettings.Configuration.Exclusivity;
                    garvaToView.Overrides = this.StoreSettings.Configuration.Overrides;
                }
                else
                {
                    _clientLogger.LogInfoAsync("Store Configuration was not loaded", ClientLogCategory.Information);
                }

                Response<GarvaToView> garvatoResponse;
                // If the account reaches the silent sign-in state the signed-in
                // GetGarvaToViewAsync call is used, otherwise the generic GetViewAsync call.
                if (await FeatureInjection.AccountInstance.ToStateAsync(AccountStateRequirement.SilentSignIn))
                {
                    garvatoResponse = await MusicApiFactory.Create().GetGarvaToViewAsync(garvaToView).ConfigureAwait(false);
                }
                else
                {
                    garvatoResponse = await MusicApiFactory.Create().GetViewAsync<GarvaToView>(garvaToView).ConfigureAwait(false);
                }

                // A successful response that has no featured stations is fetched once more with
                // GetViewAsync, even after a signed-in request; the second result is used whatever
                // it holds.
                if (garvatoResponse.Succeeded && garvatoResponse.Result != null && !garvatoResponse.Result.FeaturedRadioStations.AnySafe())
                {
                    garvatoResponse = await MusicApiFactory.Create().GetViewAsync<GarvaToView>(garvaToView).ConfigureAwait(false);
                }

                // The dispatched lambda captures garvatoResponse after any retry, so the UI
                // always applies the last response fetched. _loadedTerritory is only set on
                // success, so a failed load is retried on the next navigation.
                ApplicationDispatcher.UiDispatch(() =>
                    {
                        // Reads Result only on success; the failure branch passes the whole
                        // response to GenericErrorGoBack.
                        if (garvatoResponse.Succeeded)
                        {
                            _loadedTerritory = ApplicationCulture.Territory;

                            RadioStationCategories.ReplaceWith(garvatoResponse.Result.CategoryRadioGroups, Int32.MaxValue);
                            RadioStationGenres.ReplaceWith(garvatoResponse.Result.GenreRadioGroups, Int32.MaxValue);
                            FeaturedRadioStations.ReplaceWith(
                                CreateEntries(garvatoResponse.Result.FeaturedRadioStations ?? new List<Mix>()),
                                Int32.MaxValue);

                            // ShowNetworkError is computed, not stored, so it is raised here after
                            // the collections change.
                            RaisePropertyChanged("ShowNetworkError");
                        }
                        else
                        {
                            // All three collections are cleared on failure, so groups from an
                            // earlier territory or load are not left on screen.
                            RadioStationCategories.Clear();
                            RadioStationGenres.Clear();
                            FeaturedRadioStations.Clear();

                            GenericErrorGoBack(garvatoResponse);
                        }
                    }
                    );
            }
            finally
            {
                IsMixGroupsCommandInProgress = false;
            }
        }
    }
}

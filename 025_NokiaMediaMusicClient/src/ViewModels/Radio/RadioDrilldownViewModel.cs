/*
 * Lists the radio stations of one station group and lets the user play each one, pin it to Start
 * or save it offline. Setting RadioStationGroupId starts a reload through the sign-in manager and
 * the UI dispatcher. Reading RadioStations also starts one when the list is empty, the territory
 * has changed or an outage flag is set. UpdateRadioStationsAsync uses _padlock and the in-progress
 * flag to stop overlapping loads, fetches the group's mixes and adds entries on the UI thread only
 * if the group has not changed meanwhile. _padlock also guards the list while offline flags are
 * refreshed on the thread pool after navigation.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Net;
using Nokia.Music.Features.Utilities.Collections;
using Nokia.Music.Types;
using Nokia.Service.Media;
using Nokia.Utilities;
using Nokia.Utilities.Phone;
using Nokia.Utilities.Phone.Input;
using Nokia.Utilities.Phone.Notification;
using Nokia.Media.AudioAgent.Core.Debugging;
using Nokia.Music;
using Nokia.Media.MusicClient.Models.Account;
using Nokia.Media.MusicClient.Models.Environment;
using Nokia.Media.MusicClient.Models.InitiatePlayback;
using Nokia.Media.MusicClient.Models.Radio.LiveTile;
using System;

namespace Nokia.Media.MusicClient.ViewModels.Radio
{
    public sealed class RadioDrilldownViewModel : RadioViewModelBase
    {
        /// <summary>
        /// Backing list for RadioStations; it is cleared, filled and iterated under _padlock.
        /// </summary>
        private readonly OptimisedObservableCollection<RadioDrilldownViewModelEntry> _radioStations;

        /// <summary>
        /// Set while a load runs, so a second UpdateRadioStationsAsync call returns early.
        /// </summary>
        private bool _isRadioStationsCommandInProgress;

        /// <summary>
        /// Territory of the last load; a different current territory makes the next RadioStations
        /// read reload.
        /// </summary>
        private string _loadedTerritory;

        private string _radioStationGroupId;

        private string _radioStationGroupName;

        private readonly object _padlock = new object();

        public RadioDrilldownViewModel()
            : base()
        {
            _radioStations = new OptimisedObservableCollection<RadioDrilldownViewModelEntry>();
            AddOfflineStationCommand = new DelegateCommandAsync<RadioDrilldownViewModelEntry>(OnAddOfflineStationCommand);
            PlayRadioStationCommand = new DelegateCommand<RadioDrilldownViewModelEntry>(OnPlayRadioStationCommand);
            PinToStartCommand = new DelegateCommand<RadioDrilldownViewModelEntry>(OnPinToStartCommand);
        }

        [Inject]
        public IRadioTileModel RadioTileModel { private get; set; }

        [Inject]
        public ISignInManager SignInManager { private get; set; }

        [Inject]
        public IStoreSettings StoreSettings { private get; set; }

        public ICommand AddOfflineStationCommand { get; private set; }

        public bool IsRadioStationsCommandInProgress
        {
            get
            {
                return _isRadioStationsCommandInProgress;
            }
            private set
            {
                if (value != _isRadioStationsCommandInProgress)
                {
                    _isRadioStationsCommandInProgress = value;
                    RaisePropertyChanged("IsRadioStationsCommandInProgress");
                }
            }
        }

        public ICommand PinToStartCommand { get; private set; }

        public string RadioStationGroupId
        {
            get
            {
                return _radioStationGroupId;
            }
            set
            {
                if (value != _radioStationGroupId)
                {
                    _radioStationGroupId = value;
                    // Each new group id starts a reload once a valid session is ensured; assigning
                    // the same id does nothing.
                    SignInManager.EnsureValidAuthenticatedSession(() => ApplicationDispatcher.UiDispatchAsync(UpdateRadioStationsAsync));
                    RaisePropertyChanged("RadioStationGroupId");
                }
            }
        }

        public string RadioStationGroupName
        {
            get
            {
                return _radioStationGroupName;
            }
            set
            {
                if (value != _radioStationGroupName)
                {
                    _radioStationGroupName = value;
                    RaisePropertyChanged("RadioStationGroupName");
                }
            }
        }

        public OptimisedObservableCollection<RadioDrilldownViewModelEntry> RadioStations
        {
            get
            {
                // Reloads when a group is set and the list is empty or from another territory, or
                // when the network is up but still marked unavailable, or when the service is
                // marked unavailable. Because this is a getter, every read that meets these
                // conditions schedules a load, and the in-progress check drops any that overlap.
                if ((!string.IsNullOrEmpty(_radioStationGroupId) &&
                     (_radioStations.Count == 0 ||
                      _loadedTerritory != ApplicationCulture.Territory)) ||
                    (DeviceNetworkInformation.IsNetworkAvailable && IsNetworkUnavailable ||
                     IsServiceUnavailable))
                {
                    ResetNetworkAvailability();
                    SignInManager.EnsureValidAuthenticatedSession(() => ApplicationDispatcher.UiDispatchAsync(UpdateRadioStationsAsync));
                }
                return _radioStations;
            }
        }

        protected override void NavigatedToHook()
        {
            base.NavigatedToHook();

            // Runs off the UI thread; the lock keeps the list from being cleared or extended
            // during the loop. The loop reads the RadioStations getter, so it can also schedule a
            // reload.
            ApplicationDispatcher.ThreadPoolDispatch(() =>
            {
                Mix offlineInstance;

                lock (_padlock)
                {
                    foreach (var radioStation in RadioStations)
                    {
                        bool isOffline = OfflineRadio.Exists(radioStation.Parent, out offlineInstance);

                        radioStation.IsOffline = isOffline;
                        // Assigned after IsOffline because setting IsOffline to false clears
                        // OfflineInstance.
                        radioStation.OfflineInstance = offlineInstance;
                    }
                }
            });
        }

        private IEnumerable<RadioDrilldownViewModelEntry> CreateEntries(IEnumerable<Mix> radioStations)
        {
            // Select is lazy, so the offline checks and parental-advisory changes run only when
            // the result is enumerated, which here happens in AddRange under the lock.
            return radioStations.Select(radioStation =>
            {
                Mix offlineInstance;
                bool isOffline = OfflineRadio.Exists(radioStation, out offlineInstance);
                // A station is flagged for parental advisory only when both the store setting and
                // the station flag are true; without a store configuration the station's own flag
                // is kept.
                radioStation.ParentalAdvisory = (StoreSettings.Configuration == null || StoreSettings.Configuration.ParentalAdvisory) && radioStation.ParentalAdvisory;
                return new RadioDrilldownViewModelEntry(ApplicationDispatcher, radioStation)
                {
                    IsOffline = isOffline,
                    OfflineInstance = offlineInstance
                };
            });
        }

        /// <summary>
        /// The entry is marked offline and the offline page opened only when adding the station
        /// succeeds.
        /// </summary>
        private async Task OnAddOfflineStationCommand(RadioDrilldownViewModelEntry entry)
        {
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
            // Restricted stations show a throttling message instead of playing.
            if (radioStationEntry.Parent.StreamingRestricted)
            {
                MessageBox.BeginShow(Translations.Resource.RadioThrottlingMessageTitle,
                    Translations.Resource.RadioThrottlingMessageBody,
                    new[]
                    {
                        Translations.Resource.MessageBoxOkButton
                    }, 0, OnGenericServiceErrorOk, null);
            }
            else
            {
                // Playback is wrapped in an online check, with the network-unavailable error
                // handler as the fallback.
                DeviceNetworkInformation.PerformOnlineOperation(() =>
                {
                    RadioDebug.WriteLine(DebugPlayState.Activate, GetType());

                    InitiatePlaybackModel.Play(radioStationEntry.Parent,
                        Models.InitiatePlayback.HistorySettings.RecordAccurately);
                }, LogAndRaiseGenericNetworkUnavailableErrorGoBackClose);
            }
        }

        private async Task UpdateRadioStationsAsync()
        {
            Action addMixes = null;
            // Checking and setting the flag together under the lock lets only one load run; a call
            // made during a load returns without doing anything.
            lock (_padlock)
            {
                if (!IsRadioStationsCommandInProgress)
                {
                    IsRadioStationsCommandInProgress = true;

                    _radioStations.Clear();
                }
                else
                {
                    return;
                }
            }

            // Recorded before the fetch, so a territory change during the request still triggers a
            // reload on the next read.
            _loadedTerritory = ApplicationCulture.Territory;

            // Captured so the result can be compared with the current group id after the await.
            string groupId = _radioStationGroupId;

            IMusicClient client = MusicApiFactory.Create();

            // ConfigureAwait(false) lets the rest of this method run off the UI thread, which is
            // why entries are added through UiDispatch.
            ListResponse<Mix> mixes =
                await
                    client.GetMixesAsync(groupId,
                        StoreSettings.Configuration != null
                            ? StoreSettings.Configuration.Exclusivity
                            : null)
                        .ConfigureAwait(false);

            // Cleared before the group check, so the follow-up load below is not rejected as
            // overlapping.
            IsRadioStationsCommandInProgress = false;

            // A result for an outdated group is dropped and a load for the current group starts.
            // For example, group A is requested, the id changes to B meanwhile and B's own load is
            // rejected as in progress, so B is loaded from here.
            if (groupId != _radioStationGroupId)
            {
                SignInManager.EnsureValidAuthenticatedSession(() => ApplicationDispatcher.UiDispatchAsync(UpdateRadioStationsAsync));
                return;
            }

            if (mixes.StatusCode == HttpStatusCode.OK)
            {
                addMixes = () =>
                {
                    // The group is checked again because it can change between dispatch and
                    // execution; an OK response with no mixes leaves the list empty.
                    if (mixes.Count > 0 && groupId == _radioStationGroupId)
                    {
                        IEnumerable<RadioDrilldownViewModelEntry> radioStationEntries = CreateEntries(mixes);

                        lock (_padlock)
                        {
                            _radioStations.AddRange(radioStationEntries);
                        }
                    }
                };

                ApplicationDispatcher.UiDispatch(addMixes);
            }
            else
            {
                // Any status other than OK hands the response to the generic error handling.
                GenericErrorGoBack(mixes);
            }
        }
    }
}

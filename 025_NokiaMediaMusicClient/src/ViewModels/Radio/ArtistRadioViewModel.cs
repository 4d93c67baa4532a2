/*
 * Backs the artist radio page. Artists is kept in step with the artist seed model, the artists
 * chosen for a new station. History holds up to six recent mix events that have seeds and are not
 * offline mixes. Handlers attach on navigate-to and detach on navigate-from; seed and offline
 * events are marshalled to the UI dispatcher before they change the bound collections. The
 * commands navigate to artist search, play the seeded station when online, replay or pin a history
 * station, or store a station for offline use.
 */
using System;
using Nokia.Music.Features.Extensions;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Nokia.Media.AudioAgent.Core.Extensions;
using Nokia.Media.AudioAgent.Core.Models.History;
using Nokia.Media.MusicClient.Models.Artist;
using Nokia.Media.MusicClient.Models.InitiatePlayback;
using Nokia.Media.MusicClient.Models.Navigation;
using Nokia.Media.MusicClient.Models.Radio.Artist;
using Nokia.Media.MusicClient.Models.Radio.LiveTile;
using Nokia.Media.MusicClient.Models.Radio.Offline;
using Nokia.Music.Features.Utilities.Collections;
using Nokia.Music.Types;
using Nokia.Utilities;
using Nokia.Utilities.Phone.Application;
using Nokia.Utilities.Phone.Input;

namespace Nokia.Media.MusicClient.ViewModels.Radio
{
    public sealed class ArtistRadioViewModel : RadioViewModelBase
    {
        /// <summary>
        /// The most recent artist stations kept in the history list.
        /// </summary>
        private const int MaxAristsMixes = 6;

        /// <summary>
        /// Source of user events; read with UserEventTarget.Mix to build History.
        /// </summary>
        private IHistory _historyModel;

        [Inject]
        public IArtistRadioSeedModel ArtistRadioSeedModel { private get; set; }

        [Inject]
        public IArtistToImage ArtistToImageUrl { private get; set; }

        [Inject]
        public IRadioTileModel RadioTileModel { private get; set; }

        public ICommand AddArtistCommand { get; private set; }

        public ICommand AddOfflineStationCommand { get; private set; }

        public OptimisedObservableCollection<ArtistRadioViewModelEntry> Artists { get; private set; }

        public ICommand BeginCreateArtistStationCommand { get; private set; }

        public ICommand ClearArtistsCommand { get; private set; }

        public ICommand CreateArtistStationCommand { get; private set; }

        public OptimisedObservableCollection<RadioStationViewModelEntryDecorator> History { get; private set; }

        public ICommand PinToStartCommand { get; private set; }

        public ICommand PlayArtistRadioHistoryItem { get; private set; }

        public ArtistRadioViewModel(IHistory history)
        {
            BeginCreateArtistStationCommand = new DelegateCommand(OnBeginCreateArtistStationCommand);
            AddArtistCommand = new DelegateCommand(OnAddArtistCommand);
            CreateArtistStationCommand = new DelegateCommand(OnCreateArtistStationCommand);
            ClearArtistsCommand = new DelegateCommand(OnClearArtistsCommand);
            // The playback and offline commands use the async command type because their handlers
            // await the models.
            PlayArtistRadioHistoryItem = new DelegateCommandAsync<RadioStationViewModelEntryDecorator>(OnPlayArtistRadioHistoryItem);
            PinToStartCommand = new DelegateCommand<RadioStationViewModelEntryDecorator>(OnPinToStartCommand);
            AddOfflineStationCommand = new DelegateCommandAsync<RadioStationViewModelEntryDecorator>(OnAddOfflineStationCommand);
            Artists = new OptimisedObservableCollection<ArtistRadioViewModelEntry>();
            History = new OptimisedObservableCollection<RadioStationViewModelEntryDecorator>();
            _historyModel = history;
        }

        protected override void NavigatedFromHook()
        {
            ArtistRadioSeedModel.Added -= OnRadioSeedAdded;
            ArtistRadioSeedModel.Removed -= OnRadioSeedRemoved;
            OfflineRadio.StationRemoved -= OnOfflineStationDeleted;
        }

        protected override void NavigatedToHook()
        {
            ArtistRadioSeedModel.Added += OnRadioSeedAdded;
            ArtistRadioSeedModel.Removed += OnRadioSeedRemoved;
            // Rebuilds both Artists and History from the models on every visit, after the seed
            // handlers are attached.
            UpdateHistory();
            OfflineRadio.StationRemoved += OnOfflineStationDeleted;
            RaisePropertyChanged("Artists");
        }

        private ArtistRadioViewModelEntry CreateArtistRadioViewModelEntry(IRadioArtist radioArtist)
        {
            return new ArtistRadioViewModelEntry(radioArtist, ArtistToImageUrl, ApplicationDispatcher);
        }

        private void OnAddArtistCommand()
        {
            // When there are no artists yet, the current page is the creation page and a back
            // entry exists, search replaces the creation page instead of stacking on top of it.
            if (Artists.Count == 0 && Navigation.CurrentPage == "/Pages/Radio/ArtistRadioCreation.xaml" && Navigation.CanGoBack)
            {
                Navigation.NavigateToAndReplace("/Pages/Radio/ArtistSearch.xaml");
                return;
            }
            Navigation.NavigateTo("/Pages/Radio/ArtistSearch.xaml");
        }

        private async Task OnAddOfflineStationCommand(RadioStationViewModelEntryDecorator entry)
        {
            // The entry is marked offline and the offline list opened only when the model reports
            // success; a false result leaves the entry unchanged.
            if (await OfflineRadio.AddStation(entry.Parent))
            {
                entry.IsOffline = true;
                Navigation.NavigateTo("/Pages/Radio/RadioOffline.xaml");
            }
        }

        private void OnBeginCreateArtistStationCommand()
        {
            Navigation.NavigateTo("/Pages/Radio/ArtistSearch.xaml?firstSearch=true");
        }

        private void OnClearArtistsCommand()
        {
            ArtistRadioSeedModel.Clear();
        }

        private void OnCreateArtistStationCommand()
        {
            // Runs on the UI thread and picks the message from network availability at the moment
            // of failure: no network shows the unavailable error, otherwise the limited-network
            // error.
            Action playFailureAction = delegate
            {
                ApplicationDispatcher.UiDispatch(delegate
                {
                    if (!DeviceNetworkInformation.IsNetworkAvailable)
                    {
                        GenericNetworkUnavailableError();
                        return;
                    }
                    GenericLimitedNetworkError();
                });
            };
            // Play runs only if the online operation proceeds, otherwise the unavailable error is
            // shown. The seeds are cleared only in the success callback, so a failed attempt keeps
            // the chosen artists.
            DeviceNetworkInformation.PerformOnlineOperation(delegate
            {
                ArtistRadioSeedModel.Play(delegate
                {
                    ArtistRadioSeedModel.Clear();
                }, playFailureAction);
            }, GenericNetworkUnavailableError);
        }

        private void OnOfflineStationDeleted(object sender, RadioInstanceEventArgs e)
        {
            ApplicationDispatcher.UiDispatch(UpdateHistory);
        }

        private void OnPinToStartCommand(RadioStationViewModelEntryDecorator radioInstance)
        {
            RadioTileModel.Pin(radioInstance.Parent);
        }

        private async Task OnPlayArtistRadioHistoryItem(RadioStationViewModelEntryDecorator historyItem)
        {
            await InitiatePlaybackModel.Play(historyItem.Parent, HistorySettings.RecordAccurately);
        }

        private void OnRadioSeedAdded(IRadioArtist radioartist)
        {
            ApplicationDispatcher.UiDispatch(delegate
            {
                // Both sides are typed as the interface, so == compares references and a second
                // add of the same artist instance is skipped.
                if (!Artists.Any((ArtistRadioViewModelEntry x) => x.RadioArtist == radioartist))
                {
                    Artists.Add(new ArtistRadioViewModelEntry(radioartist, ArtistToImageUrl, ApplicationDispatcher));
                }
            });
        }

        private void OnRadioSeedRemoved(IRadioArtist radioartist)
        {
            ApplicationDispatcher.UiDispatch(delegate
            {
                // ToList takes a snapshot because removing from the collection while enumerating
                // it would throw; all entries for that artist are removed.
                foreach (ArtistRadioViewModelEntry item in (from x in Artists
                    where x.RadioArtist == radioartist
                    select x).ToList<ArtistRadioViewModelEntry>())
                {
                    Artists.Remove(item);
                }
            });
        }

        private void RefreshRadioSeeds()
        {
            // Example: if the history returns ten mix events, two without seeds and one offline,
            // seven remain and the first six in the order Get returns are shown, each flagged with
            // whether an offline copy exists.
            Artists.SwitchTo(ArtistRadioSeedModel.Artists.Select<IRadioArtist, ArtistRadioViewModelEntry>(CreateArtistRadioViewModelEntry));
            History.ReplaceWith((from x in _historyModel.Get(UserEventTarget.Mix).AsEnumerable<UserEvent>()
                where x.Mix.Seeds.AnySafe<Seed>() && !x.Mix.IsOffline
                select x).Take(MaxAristsMixes).Select(delegate (UserEvent x)
                {
                    Mix mix;
                    bool isOffline = OfflineRadio.Exists(x.Mix, out mix);
                    return new RadioStationViewModelEntryDecorator(ApplicationDispatcher, x.Mix)
                    {
                        IsOffline = isOffline,
                        OfflineInstance = mix
                    };
                }), int.MaxValue);
        }

        /// <summary>
        /// Single rebuild entry point, used on navigation and after an offline station is removed.
        /// </summary>
        private void UpdateHistory()
        {
            RefreshRadioSeeds();
        }
    }
}

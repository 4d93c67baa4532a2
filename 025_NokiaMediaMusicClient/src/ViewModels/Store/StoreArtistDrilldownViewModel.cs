using Nokia.Media.AudioAgent.Core.Models.Caching;
using Nokia.Media.AudioAgent.Core.Models.Radio;
using Nokia.Media.MusicClient.Models.Artist;
using Nokia.Media.MusicClient.Models.CommonFeatures;
using Nokia.Media.MusicClient.Models.Store;
using Nokia.Media.MusicClient.ViewModels.MoreInfo;
using Nokia.Media.MusicClient.ViewModels.Radio;
using Nokia.Music;
using Nokia.Music.Features.Utilities.Collections;
using Nokia.Service.Media.Types.Store;
using Nokia.Utilities;
using Nokia.Utilities.Phone.Input;
using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Input;
using Nokia.Media.AudioAgent.Core.Extensions;
using Phone = Nokia.Utilities.Phone;
using Artist = Nokia.Music.Types.Artist;
using Product = Nokia.Music.Types.Product;
using PhoneCore = Nokia.Utilities.Phone.Core;

namespace Nokia.Media.MusicClient.ViewModels.Store
{
    /// <summary>
    /// The store artist drilldown view model.
    /// </summary>
    public sealed class StoreArtistDrilldownViewModel : StoreViewModelBase
    {
        private string _backgroundImage;
        private bool _enablePivot;

        /// <summary>
        /// Flag indicating if we need to refresh artist metadata
        /// </summary>
        private bool _refreshData;

        /// <summary>
        /// Initializes a new instance of the <see cref="StoreArtistDrilldownViewModel"/> class.
        /// </summary>
        public StoreArtistDrilldownViewModel()
        {
            TopSongs = new OptimisedObservableCollection<IStoreSong>();
            Singles = new OptimisedObservableCollection<IStoreAlbum>();
            Albums = new OptimisedObservableCollection<IStoreAlbum>();
            SimilarArtists = new OptimisedObservableCollection<Artist>();
            PinToStart = new DelegateCommand(OnPinToStartCommand);
            PlayRadioStationCommand = new DelegateCommand<RadioDrilldownViewModelEntry>(OnPlayRadioStationCommand);
            AddOfflineStationCommand = new DelegateCommand<RadioDrilldownViewModelEntry>(OnAddOfflineStationCommand);
            PinToStartCommand = new DelegateCommand<RadioDrilldownViewModelEntry>(OnPinRadioToStartCommand);
        }

        /// <summary>
        /// Gets or sets The Artist to image url model.
        /// </summary>
        [Inject]
        public IArtistToImage ArtistToImageUrl { private get; set; }

        /// <summary>
        /// Gets or sets the feature injection model.
        /// </summary>
        [Inject]
        public Models.CommonFeatures.IFeatureInjection FeatureInjection { private get; set; }

        [Inject]
        public IMoreInfoModel MoreInfo { get; set; }

        /// <summary>
        /// Gets or sets the store tile model.
        /// </summary>
        [Inject]
        public IStoreTileModel StoreTileModel { private get; set; }
               
        /// <summary>
        /// Flag to specify if there are no results for more info.
        /// </summary>
        public bool AboutNoResults
        {
            get
            {
                // True only when both the artist details and the mixes came back empty.
                return MoreInfo.ArtistDetailsNoResults && MoreInfo.MixesNoResults;
            }
        }

        /// <summary>
        /// Gets the add offline station command.
        /// </summary>
        public ICommand AddOfflineStationCommand { get; private set; }

        public OptimisedObservableCollection<IStoreAlbum> Albums { get; private set; }

        public bool AlbumsNoResults
        {
            // While the load is running this stays false, so an empty list is not reported as
            // empty before data arrives.
            get { return !(MoreInfo.CommandInProgress || Albums.Any()); }
        }

        /// <summary>
        /// Gets the artists background image aspect fill uri.
        /// </summary>
        public string BackgroundImage
        {
            get
            {
                return _backgroundImage;
            }
            private set
            {
                if (_backgroundImage != value)
                {
                    _backgroundImage = value;
                    RaisePropertyChanged("BackgroundImage");
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether pivot is enabled.
        /// </summary>
        public bool EnablePivot
        {
            get
            {
                return _enablePivot;
            }
            private set
            {
                if (value != _enablePivot)
                {
                    _enablePivot = value;
                    RaisePropertyChanged("EnablePivot");
                }
            }
        }

        public bool IsInitialised { get; private set; }

        public bool NoResults
        {
            // True only when every section, including the two More Info sections, is empty and no
            // load is running.
            get { return SinglesNoResults && AlbumsNoResults && SimilarArtistsNoResults && MoreInfo.MixesNoResults && MoreInfo.ArtistDetailsNoResults && TopSongsNoResults; }
        }

        public ICommand PinToStart { get; private set; }

        public ICommand PinToStartCommand { get; private set; }

        public ICommand PlayRadioStationCommand { get; private set; }

        public OptimisedObservableCollection<Artist> SimilarArtists { get; private set; }

        public bool SimilarArtistsNoResults
        {
            get { return !(MoreInfo.CommandInProgress || SimilarArtists.Any()); }
        }

        public OptimisedObservableCollection<IStoreAlbum> Singles { get; private set; }

        public bool SinglesNoResults
        {
            get { return !(MoreInfo.CommandInProgress || Singles.Any()); }
        }

        public OptimisedObservableCollection<IStoreSong> TopSongs { get; private set; }

        public bool TopSongsNoResults
        {
            get { return !(MoreInfo.CommandInProgress || TopSongs.Any()); }
        }

        /// <summary>
        /// Initialize the view model.
        /// </summary>
        /// <param name="artistId">
        /// The identifier of the artist to load
        /// </param>
        /// <param name="artistName">
        /// The name of the artist to load
        /// </param>
        public async Task Initialise(string artistId, string artistName)
        {
            // Either value is enough; only when both are null or empty is there nothing to look
            // up.
            if (string.IsNullOrEmpty(artistId) && string.IsNullOrEmpty(artistName))
            {
                throw new ArgumentException("Need artist id or artist name");
            }

            // Set before MoreInfo is initialised, so it is already true if that call throws.
            IsInitialised = true;
            MoreInfo.Initialise(artistId, artistName);
        }

        /// <summary>
        /// Hook to run Navigated from event
        /// </summary>
        protected override void NavigatedFromHook()
        {
            // Downloading Details when the user navigated away, the progress indicator will have been stopped and IsDownloading set to false
            if (ApplicationScopeProgressIndicator != null && ApplicationScopeProgressIndicator.IsInProgress(this))
            {
                IsProductCommandInProgress = false;
                ApplicationScopeProgressIndicator.End(this);
                
                MoreInfo.Clear();
            }
        }

        /// <summary>
        /// Hook to run after navigated to event
        /// </summary>
        protected override void NavigatedToHook()
        {
            LoadArtistData();
        }

        /// <summary>
        /// Callback from Artists view command
        /// </summary>
        /// <param name="artistsViewResponse">Service artist view response</param>
        private void ArtistViewCommandCompleted(Response<Music.Private.Views.ArtistsView> artistsViewResponse)
        {
            // A result means success: the lists are filled and the next visit reuses them instead
            // of reloading.
            if (artistsViewResponse.Result != null)
            {
                //Render UI content after data has been downloaded
                EnablePivot = true;
                _refreshData = false;

                //Populate UI from ArtistsView
                PopulateTopSongs(artistsViewResponse.Result);
                // Each Populate method leaves its list untouched when the view has no items, so
                // old entries stay if a reload returns fewer sections.
                PopulateSingles(artistsViewResponse.Result);
                PopulateAlbums(artistsViewResponse.Result);
                PopulateSimilarArtists(artistsViewResponse.Result);
                // The combined flags depend on all four lists, so they are raised only after every
                // list is filled.
                RaisePropertyChanged("NoResults");
                RaisePropertyChanged("AboutNoResults");
            }
            else
            {
                if (artistsViewResponse.StatusCode != null && artistsViewResponse.StatusCode.Value == HttpStatusCode.NotFound)
                {
                    // A 404 carrying the service's own header is treated as an artist with no
                    // catalogue content, not a failure: the pivot is shown with its empty states
                    // and no error is raised.
                    if (artistsViewResponse.FoundGarvaToHeader ?? false)
                    {
                        EnablePivot = true;
                        RaisePropertyChanged("NoResults");
                        RaisePropertyChanged("AboutNoResults");
                        return;
                    }
                }

                // The pivot stays hidden so an empty page is not shown while the error takes the
                // user back.
                EnablePivot = false;

                //If there is no result, we want to retry artist data next time as it might have been a temporary failure
                _refreshData = true;

                GenericErrorGoBack(artistsViewResponse);
            }
        }

        /// <summary>
        /// Get artist image for drilldown view background
        /// </summary>
        /// <returns>Task which can be returned and awaited on</returns>
        private async Task GetArtistImage()
        {
            // Asks for the original image size; the property setter raises a change only if the
            // URL differs.
            BackgroundImage = await ArtistToImageUrl.GetArtistImageAsync(MoreInfo.ArtistId, MoreInfo.ArtistName, ArtistImageCacheItem.ImageDimensions.Original);
        }

        /// <summary>
        /// Load all artist data and update UI as data arrives
        /// </summary>
        /// <returns>Task which can be returned and awaited on</returns>
        private async Task LoadArtistData()
        {
            // Loads when a previous load failed, or when none has run or finished yet; a load
            // already running or completed is not repeated.
            if (_refreshData || (!MoreInfo.CommandInProgress && !MoreInfo.CommandCompleted))
            {
                Response<Music.Private.Views.ArtistsView> artistViewsResponse = await MoreInfo.Update();
                ArtistViewCommandCompleted(artistViewsResponse);
                // Not awaited, so the background image arrives on its own while the page is
                // already showing the lists.
                GetArtistImage();
            }
        }

        /// <summary>This is only to be used to accommodate legacy Radio stuff in the new model.</summary>
        /// <param name="entry">The entry to add</param>
        private void OnAddOfflineStationCommand(RadioDrilldownViewModelEntry entry)
        {
            MoreInfo.OnAddOfflineStationCommand(entry);
        }

        /// <summary>This is only to be used to accommodate legacy Radio stuff in the new model.</summary>
        /// <param name="radioStationEntry">The entry to pin to start</param>
        private void OnPinRadioToStartCommand(RadioDrilldownViewModelEntry radioStationEntry)
        {
            MoreInfo.OnPinToStartCommand(radioStationEntry);
        }

        /// <summary>Pins the artist to the start screen.</summary>
        private void OnPinToStartCommand()
        {
            // MoreInfo is passed as the artist to pin.
            if (MoreInfo != null)
            {
                StoreTileModel.PinArtist(MoreInfo);
            }
        }

        private void OnPlayRadioStationCommand(RadioDrilldownViewModelEntry radioStationEntry)
        {
            // Playback and navigation to the player happen only when the device is online;
            // otherwise the generic network error is shown.
            DeviceNetworkInformation.PerformOnlineOperation(
                () =>
                {
                    MoreInfo.OnPlayRadioStationCommand(radioStationEntry);
                    Navigation.NavigateTo("/Pages/Player/Player.xaml");
                },
                GenericNetworkUnavailableError);    
        }

        /// <summary>
        /// Populate singles list
        /// </summary>
        /// <param name="artistsView">View containing singles</param>
        private void PopulateSingles(Music.Private.Views.ArtistsView artistsView)
        {
            var singles = artistsView.TopSingles;
            if (singles != null && singles.Any())
            {
                // int.MaxValue means all converted singles are kept.
                Singles.ReplaceWith(singles.Select(x => x.ToStoreAlbum()), int.MaxValue);
            }

            RaisePropertyChanged("SinglesNoResults");
        }

        /// <summary>
        /// Populate top songs list
        /// </summary>
        /// <param name="artistsView">View containing top songs</param>
        private void PopulateTopSongs(Music.Private.Views.ArtistsView artistsView)
        {
            var topSongs = artistsView.TopSongs;
            if (topSongs != null && topSongs.Any())
            {
                // int.MaxValue means all converted songs are kept.
                TopSongs.ReplaceWith(topSongs.Select(x => x.ToStoreSong()), int.MaxValue);
            }

            RaisePropertyChanged("TopSongsNoResults");
        }

        /// <summary>
        /// Populate albums list
        /// </summary>
        /// <param name="artistsView">View containing albums</param>
        private void PopulateAlbums(Music.Private.Views.ArtistsView artistsView)
        {
            var topAlbums = artistsView.TopAlbums;
            if (topAlbums != null && topAlbums.Any())
            {
                // int.MaxValue means all converted albums are kept.
                Albums.ReplaceWith(topAlbums.Select(x => x.ToStoreAlbum()), int.MaxValue);
            }

            RaisePropertyChanged("AlbumsNoResults");
        }

        /// <summary>
        /// Populate similar artists
        /// </summary>
        /// <param name="artistsView">View containing similar artists</param>
        private void PopulateSimilarArtists(Music.Private.Views.ArtistsView artistsView)
        {
            var similarArtists = artistsView.SimilarArtists;
            if (similarArtists != null && similarArtists.Any())
            {
                // ToArray takes a copy of the service's sequence before it is put into the bound
                // collection.
                SimilarArtists.ReplaceWith(similarArtists.ToArray(), int.MaxValue);
            }

            RaisePropertyChanged("SimilarArtistsNoResults");
        }
    }
}

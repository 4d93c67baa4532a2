/*
 * Backs the page for one local-library artist, listing its albums and songs and showing an artist
 * image as the background. Each validation looks the artist up by the name held in media
 * navigation, refills both bound lists and starts an image fetch on the thread pool. Commands play
 * all of the artist's songs, one album or one song through local playback and then open the
 * player. Radio station, offline station and pin commands are passed on to the injected more-info
 * model, which is loaded when the load-more-info command runs.
 */
namespace Nokia.Media.MusicClient.ViewModels.MyMusic
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using Microsoft.Phone;
    using Microsoft.Phone.Tasks;
    using Nokia.Media.AudioAgent.Core;
    using Nokia.Media.AudioAgent.Core.Models;
    using Nokia.Media.AudioAgent.Core.Models.Caching;
    using Nokia.Media.MusicClient.Models.Artist;
    using Nokia.Media.MusicClient.Models.Library;
    using Nokia.Media.MusicClient.Translations;
    using Nokia.Media.MusicClient.ViewModels.MoreInfo;
    using Nokia.Media.MusicClient.ViewModels.Radio;
    using Nokia.Music;
    using Nokia.Music.Features.Utilities.Collections;
    using Nokia.Utilities;
    using Nokia.Utilities.Phone.Input;

    public class MyMusicArtistViewModel : MyMusicViewModelBase
    {
        /// <summary>
        /// Background image value from the artist image lookup; reset to null on every refresh.
        /// </summary>
        private string _backgroundImage;
        private bool _isOnAboutPivot;

        public MyMusicArtistViewModel()
        {
            this.PlayAlbumCommand = new DelegateCommand<IAlbum>(this.OnPlayAlbumCommand);
            this.LoadMoreInfoCommand = new DelegateCommand(this.OnLoadMoreInfoCommand);
            this.ShowStoreArtistCommand = new DelegateCommand(this.NavigateToStoreArtistView);
            this.PlayRadioStationCommand = new DelegateCommand<RadioDrilldownViewModelEntry>(this.OnPlayRadioStationCommand);
            this.AddOfflineStationCommand = new DelegateCommand<RadioDrilldownViewModelEntry>(this.OnAddOfflineStationCommand);
            this.PinToStartCommand = new DelegateCommand<RadioDrilldownViewModelEntry>(this.OnPinRadioToStartCommand);

            this.Albums = new OptimisedObservableCollection<IAlbum>();
            this.Songs = new OptimisedObservableCollection<ISong>();
        }

        [Inject]
        public IArtistToImage ArtistToImageUrl { private get; set; }

        [Inject]
        public IMoreInfoModel MoreInfo { get; set; }

        public ICommand AddOfflineStationCommand { get; private set; }

        public OptimisedObservableCollection<IAlbum> Albums { get; private set; }

        public IArtist Artist { get; private set; }

        public string BackgroundImage
        {
            get
            {
                return this._backgroundImage;
            }

            set
            {
                // Raising only on a real change keeps repeated assignments, such as the null reset
                // on each refresh, from notifying bindings again.
                if (this._backgroundImage != value)
                {
                    this._backgroundImage = value;
                    this.RaisePropertyChanged("BackgroundImage");
                }
            }
        }

        public bool IsOnAboutPivot
        {
            get
            {
                return this._isOnAboutPivot;
            }
            set
            {
                if (value != this._isOnAboutPivot)
                {
                    this._isOnAboutPivot = value;
                    this.RaisePropertyChanged("IsOnAboutPivot");
                }
            }
        }

        public ICommand LoadMoreInfoCommand { get; private set; }

        public ICommand PinToStartCommand { get; private set; }

        public ICommand PlayAlbumCommand { get; private set; }

        public ICommand PlayRadioStationCommand { get; private set; }

        public ICommand ShowStoreArtistCommand { get; private set; }

        public OptimisedObservableCollection<ISong> Songs { get; private set; }

        public string Title
        {
            get { return this.Artist != null ? this.Artist.Name : " "; }
        }

        /// <summary>
        /// Removes the deleted song's album from the album list, and true tells the base class no
        /// re-validation is needed. The song list is handled separately by OnSongDeleted when the
        /// same event also flags a song deletion.
        /// </summary>
        protected override bool OnAlbumDeleted(ISong song)
        {
return this.Albums.Remove(song.Album);
         }

        protected override void OnPlaySongCollectionCommand()
        {
            // Passes true with no track index, and writes the same flag to play history so the
            // recorded play matches the one started.
            if (this.InitiatePlaybackModel.PlayLocalMedia(
                LocalMediaPlaybackType.Artist, this.Artist.Id, true))
            {
                this.Navigation.NavigateTo("/Pages/Player/Player.xaml");
                this.PlayHistory.WriteRecentPlay(this.Artist, true);
            }
        }

        protected override void OnPlaySongCommand(ISong song)
        {
            // The index within the bound song list selects the starting track; a song not in the
            // list gives -1 and nothing is played.
            var index = this.Songs.IndexOf(song);
            if (index >= 0)
            {
                if (this.InitiatePlaybackModel.PlayLocalMedia(
                    LocalMediaPlaybackType.Artist, this.Artist.Id, false, index))
                {
                    this.Navigation.NavigateTo("/Pages/Player/Player.xaml");
                    this.PlayHistory.WriteRecentPlay(this.Artist, false, index);
                }
            }
        }

        protected override bool OnSongDeleted(ISong song)
        {
            return this.Songs.Remove(song);
        }

        protected override bool RefreshDataAndVerify()
        {
            // Without an artist name there is nothing to look up, so verification fails.
            if (this.MediaNavigation.ArtistName == null)
            {
                return false;
            }

            var artistViewModel = this.MediaLibrary.FindArtistByMetaData(this.MediaNavigation.ArtistName);
            if (artistViewModel != null)
            {
                this.Artist = artistViewModel;
                this.Albums.ReplaceWith(artistViewModel.Albums);
                this.Songs.ReplaceWith(artistViewModel.Songs);

                // Clearing the old image first keeps the previous artist's picture from showing
                // while the new one is fetched off the UI thread.
                this.BackgroundImage = null;
                this.ApplicationDispatcher.ThreadPoolDispatch(
                    () => this.GetArtistImageAsync());
            }

            return artistViewModel != null;
        }

        /// <summary>
        /// Fetches the artist image and uses it as the background
        /// </summary>
        private async Task GetArtistImageAsync()
        {
            // The fetch runs only for an artist with a non-blank name; the lookup itself uses the
            // navigation name, with null as the first argument.
            if (!string.IsNullOrWhiteSpace(this.Artist.Name))
            {
                var image = await this.ArtistToImageUrl.GetArtistImageAsync(
                    null, this.MediaNavigation.ArtistName);

                this.BackgroundImage = image;
            }
        }

        private void NavigateToStoreArtistView()
        {
            this.Navigation.NavigateTo(
                "/Pages/Store/StoreArtistDrilldown.xaml?artistName={1}&artistId={0}", null, this.Artist.Name);
        }

        private void OnAddOfflineStationCommand(RadioDrilldownViewModelEntry entry)
        {
            this.MoreInfo.OnAddOfflineStationCommand(entry);
        }

        /// <summary>
        /// Loads the MoreInfo Data
        /// </summary>
        private async void OnLoadMoreInfoCommand()
        {
            // Initialise runs before the in-progress check, so the model is pointed at this artist
            // even when an earlier update is still running and this call returns early.
            this.MoreInfo.Initialise(null, this.Artist.Name);

            if (this.MoreInfo.CommandInProgress)
            {
                return;
            }

            // Get More info Items
            var moreInfoResult = await this.MoreInfo.Update();

            // When we have a bad internet connection this can
            // return empty rather than a bad response, thus
            // only set as online if the response succeeds
            this.SetNetworkAvailabilityFromServiceResponse(moreInfoResult.Succeeded);
        }

        private void OnPinRadioToStartCommand(RadioDrilldownViewModelEntry radioStationEntry)
        {
            this.MoreInfo.OnPinToStartCommand(radioStationEntry);
        }

        private void OnPlayAlbumCommand(IAlbum album)
        {
            // Plays the tapped album as a whole and, only if that succeeds, opens the player and
            // records the play.
            if (this.InitiatePlaybackModel.PlayLocalMedia(LocalMediaPlaybackType.Album, album.Id))
            {
                this.Navigation.NavigateTo("/Pages/Player/Player.xaml");
                this.PlayHistory.WriteRecentPlay(album);
            }
        }

        private void OnPlayRadioStationCommand(RadioDrilldownViewModelEntry radioStationEntry)
        {
            // The play-and-navigate action and the generic network-unavailable handler are handed
            // together to the device network helper.
            DeviceNetworkInformation.PerformOnlineOperation(
                delegate
                {
                    this.MoreInfo.OnPlayRadioStationCommand(radioStationEntry);
                    this.Navigation.NavigateTo("/Pages/Player/Player.xaml");
                }, 
                this.GenericNetworkUnavailableError);
        }
    }
}

/*
 * Lets the user pick artists one at a time, then play a mix seeded by them and record them as
 * favourites. Each return from the artist selector page hands over the chosen artist through
 * ArtistSelectorResultModel, and NavigatedToHook appends it. Back navigation removes the most
 * recent pick before the page can be left. Playing awaits the playback start and then, inside an
 * authenticated session, batch-adds the artists to the favourites cache and logs one analytics
 * event per artist. The first-time-use flag, set by Initialise, decides where Later and an empty
 * back navigation go.
 */
using Nokia.Media.AudioAgent.Core.Extensions;
using Nokia.Media.MusicClient.Models.Account;
using Nokia.Media.MusicClient.Models.Analytics;
using Nokia.Media.MusicClient.Models.CommonFeatures;
using Nokia.Media.MusicClient.Models.InitiatePlayback;
using Nokia.Media.MusicClient.ViewModels.Inbox;
using Nokia.Media.MusicClient.Translations;
using Nokia.Music.Features;
using Nokia.Music.Features.Favourites;
using Nokia.Music.Types;
using Nokia.Utilities.Phone.Input;
using System.Windows.Input;
using System.Collections.Generic;
using System;
using System.ComponentModel;
using System.Linq;

namespace Nokia.Media.MusicClient.ViewModels.FTU
{
    public class SelectArtistsFtuViewModel : MusicViewModelBase
    {
        /// <summary>
        /// Holds the picks in selection order; only indexes 0 to 2 are exposed, through
        /// FirstArtist, SecondArtist and ThirdArtist.
        /// </summary>
        private List<Artist> _artists = new List<Artist>();

        private IFavouriteArtistsCache _favouriteArtistsCache;

        private bool _isFirstTimeUse;

        public SelectArtistsFtuViewModel()
        {
            FavouriteArtistCommand = new DelegateCommand(OnFavouriteArtistCommand);
            LaterCommand = new DelegateCommand(OnLaterCommand);
            PlayCommand = new DelegateCommand(OnPlayCommand);
        }

        [Inject]
        public IArtistSelectorResultModel ArtistSelectorResultModel { private get; set; }

        [Inject]
        public IFeatureInjection FeatureInjection { private get; set; }

        [Inject]
        public IInitiatePlaybackModel InitiatePlayback { private get; set; }

        [Inject]
        public IMusicClientAnalytics MusicClientAnalytics { private get; set; }

        [Inject]
        public ISignInManager SignInManager { private get; set; }

        public ICommand FavouriteArtistCommand { get; private set; }

        public IFavouriteArtistsCache FavouriteArtistsCache
        {
            // Created from FeatureInjection on the first read unless a value was assigned earlier,
            // and reused after that.
            get { return _favouriteArtistsCache ?? (_favouriteArtistsCache = FeatureInjection.CreateFavouriteArtistsCache()); }
            set { SetProperty(ref _favouriteArtistsCache, value); }
        }

        public Artist FirstArtist
        {
            get { return GetArtistByIndex(0); }
        }

        public ICommand LaterCommand { get; private set; }
        public ICommand PlayCommand { get; private set; }

        public Artist SecondArtist
        {
            get { return GetArtistByIndex(1); }
        }

        public Artist ThirdArtist
        {
            get { return GetArtistByIndex(2); }
        }

        public void Initialise(string isFirstTimeUse)
        {
            // TryParse leaves the flag false for null or unparsable text, so only text that parses
            // as true turns on first-time-use.
            bool.TryParse(isFirstTimeUse, out _isFirstTimeUse);
        }

        /// <summary>
        /// With picks present, back cancels the navigation and drops the last pick. For example,
        /// with three picks, three back presses empty the list, and the fourth leaves the page, or
        /// with first-time-use replaces it with the main page.
        /// </summary>
        public override void OnBackNavigation(CancelEventArgs cancelEventArgs)
        {
            if (_artists.Count > 0)
            {
                cancelEventArgs.Cancel = true;
                _artists.RemoveAt(_artists.Count - 1);
                RaisePropertyChangedForArtists();
            }
            else
            {
                //When on the FTU part and you have no artists to remove we want to route back to the main page
                if (_isFirstTimeUse)
                {
                    cancelEventArgs.Cancel = true;
                    Navigation.NavigateToAndReplace("/Pages/Main/MainPage.xaml");
                }
            }
        }

        /// <summary>
        /// Collecting the ids and dispatching the work happen only in the callback given to
        /// EnsureValidAuthenticatedSession. Null artists are skipped, and ToList fixes the ids so
        /// the batch add and the analytics loop use the same list.
        /// </summary>
        protected void CreateRelationshipForFavouriteArtists(IEnumerable<Artist> favouritedArtists)
        {
            SignInManager.EnsureValidAuthenticatedSession(
                () =>
                {
                    var favouriteArtistIds =
                        favouritedArtists
                            .Where(artist => artist != null)
                            .Select(artist => artist.Id)
                            .ToList();

                    // The batch add is started on the UI dispatcher and is not awaited here.
                    ApplicationDispatcher.UiDispatch(() => FavouriteArtistsCache.BatchAddByArtistIdAsync(favouriteArtistIds, SignInManager.CurrentUser.ToUserId()));

                    foreach (var favouriteArtistId in favouriteArtistIds)
                    {
                        ApplicationDispatcher.UiDispatch(
                          () => MusicClientAnalytics.LogArtistFavourited(Navigation.CurrentPage, false, favouriteArtistId));
                    }
                });
        }

        protected override void NavigatedToHook()
        {
            // Duplicates are ignored, and the selection is cleared afterwards, so a later return
            // to this page without a new pick adds nothing.
            if (ArtistSelectorResultModel.SelectedArtist != null &&
                !_artists.Contains(ArtistSelectorResultModel.SelectedArtist))
            {
                _artists.Add(ArtistSelectorResultModel.SelectedArtist);
            }

            ArtistSelectorResultModel.SelectedArtist = null;

            RaisePropertyChangedForArtists();
        }

        private Artist GetArtistByIndex(int index)
        {
            if (_artists == null || _artists.Count <= index)
            {
                return null;
            }

            return _artists[index];
        }

        private void OnFavouriteArtistCommand()
        {
            Navigation.NavigateTo("/Pages/NotificationInbox/ArtistSelector.xaml");
        }

        private void OnLaterCommand()
        {
            if (_isFirstTimeUse)
            {
                Navigation.NavigateTo("/Pages/FTU/FTUSelectMix.xaml");
            }
            else
            {
                Navigation.GoBack();
            }
        }

        private async void OnPlayCommand()
        {
            // Null entries are filtered out; the seeds are the artist names, and the thumbnail
            // comes from the first non-null pick.
            var artistsSeeds = _artists.Where(art => art != null).Select(art => art.Name).ToArray();

            var mix = new Mix
            {
                Seeds = artistsSeeds.ToSeedCollection(),
                Name = Resource.PanoPlayMeButton,
                Thumb200Uri = _artists.Where(art => art != null).Select(artist => artist.Thumb200Uri).FirstOrDefault()
            };

            // Favourites are recorded only after the playback call completes; if it throws, this
            // async void handler exits before CreateRelationshipForFavouriteArtists runs.
            await InitiatePlayback.Play(mix, HistorySettings.RecordAsPlayMe);

            CreateRelationshipForFavouriteArtists(_artists);
        }

        private void RaisePropertyChangedForArtists()
        {
            RaisePropertyChanged(() => FirstArtist);
            RaisePropertyChanged(() => SecondArtist);
            RaisePropertyChanged(() => ThirdArtist);
        }
    }
}

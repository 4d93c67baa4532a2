/*
 * A view model for an artist page. LoadData fetches the artist's details through the injected
 * MoreFromArtist model and fills bound collections: top songs, top albums, tweets, similar
 * artists, gigs and featured radio stations. Each collection is refilled in place, and a
 * collection whose source list is null stays empty after the initial Clear. The commands navigate
 * to other pages, open external web pages through Launcher, start an artist radio station, or
 * publish a ProductPageOpenedEvent. Several handlers read MoreFromArtist.ArtistDetails directly,
 * so they depend on the model state that the last load left behind. The injected properties must
 * be set before LoadData or any command runs.
 */
#region using

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Nokia.Entertainment.Music.Client.Commands;
using Nokia.Entertainment.Music.Client.Models.Analytics;
using Nokia.Entertainment.Music.Client.Models.MoreFromArtist;
using Nokia.Entertainment.Music.Client.Models.Radio.Create;
using Nokia.Entertainment.Music.Client.PubSub;
using Nokia.Entertainment.Music.Client.Models.Store;
using Nokia.Entertainment.Music.Client.Views.MoreFromArtist;
using Nokia.Entertainment.Music.Client.ViewModels.Radio;
using Nokia.Entertainment.Music.Client.Models.Tasks;
using Nokia.Entertainment.Music.Client.Models.Radio.Data;
using Nokia.Music.Features.Account.Entitlements;
using Nokia.Music.Features.Navigation;
using Nokia.Entertainment.Music.Client.Models.Application;
using Nokia.Music.Features.Playlists;
using Nokia.Music.Features.Platform;
using Nokia.Music.Features.Player;
using Nokia.Music.Features.Utilities.Collections;
using Nokia.Music.Types;

#endregion using

namespace Nokia.Entertainment.Music.Client.ViewModels.MoreFromArtist
{
    internal sealed class MoreFromArtistViewModel : RadioViewModelBase
    {
        /// <summary>
        /// One shared instance, used only to produce random sort keys in LoadData. Each NextDouble
        /// call gives an element a random key, so OrderBy returns a shuffled sequence before Take
        /// trims it.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA5394:Do not use insecure randomness", Justification = "Random not used for Cryptography in this class - purely for simulating display modifications")]
        private static readonly Random Random = new Random();

        /// <summary>
        /// Caps on how many top songs and albums LoadData keeps, taken in source order. For
        /// example, 20 returned songs become the first 12.
        /// </summary>
        private const int MaxStoreSongs = 12;
        private const int MaxStoreAlbums = 12;

        /// <summary>
        /// The artist name resolved by LoadData: the caller's name when it is non-blank, otherwise
        /// the name from the fetched details.
        /// </summary>
        private string _cachedArtistName;
        private string _artistNameParam;

        /// <summary>
        /// The collections are created once here and afterwards only cleared or refilled, so views
        /// bound to them keep the same instances.
        /// </summary>
        public MoreFromArtistViewModel(IDispatcher dispatcher, IUserEntitlements userEntitlements)
            : base(dispatcher, userEntitlements)
        {
            Tweets = new OptimisedObservableCollection<TweetDisplayAdapter>();
            SimilarArtists = new OptimisedObservableCollection<Artist>();
            Gigs = new OptimisedObservableCollection<GigDisplayAdapter>();
            TopSongs = new OptimisedObservableCollection<Product>();
            TopAlbums = new OptimisedObservableCollection<Product>();

            GoToSimilarArtistCommand = new DelegateCommand<Artist>(OnGoToSimilarArtistCommand);
            GoToGigCommand = new DelegateCommand<GigDisplayAdapter>(OnGoToGigCommand);
            GoToTweetCommand = new DelegateCommand<TweetDisplayAdapter>(OnGoToTweetCommand);
            PlayCreateRadioCommand = new DelegateCommand(OnPlayCreateRadioCommand);
            ImageGalleryNavigateCommand = new DelegateCommand(OnImageGalleryNavigateCommand);
            WikipediaUrlNavigateCommand = new DelegateCommand(OnWikipediaUrlNavigateCommand);
            LicenseUrlNavigateCommand = new DelegateCommand(OnLicenseUrlNavigateCommand);
            RecordAnalyticsEventCommand = new DelegateCommand<AnalyticsEventType>(OnRecordAnalyticsEventCommand);
            TopSongSelectedCommand = new DelegateCommand<Product>(OnTopSongSelectedCommand);
            TopAlbumSelectedCommand = new DelegateCommand<Product>(OnTopAlbumSelectedCommand);
        }

        #region Properties

        /// <summary>
        /// Set by injection after construction. LoadData and most handlers dereference it without a
        /// null check, so it must be assigned before they run.
        /// </summary>
        [Inject()]
        public IMoreFromArtist MoreFromArtist { get; set; }

        [Inject()]
        public ILauncher Launcher
        {
            private get;
            set;
        }

        [Inject()]
        public IMusicAnalytics MusicAnalytics
        {
            private get;
            set;
        }

        [Inject()]
        public IEventAggregator EventAggregator
        {
            private get;
            set;
        }

        public ICommand GoToSimilarArtistCommand { get; private set; }
        public ICommand GoToGigCommand { get; private set; }
        public ICommand GoToTweetCommand { get; private set; }
        public ICommand PlayCreateRadioCommand { get; private set; }
        public ICommand ImageGalleryNavigateCommand { get; private set; }
        public ICommand WikipediaUrlNavigateCommand { get; private set; }
        public ICommand LicenseUrlNavigateCommand { get; private set; }
        public ICommand RecordAnalyticsEventCommand { get; private set; }
        public ICommand TopSongSelectedCommand { get; private set; }
        public ICommand TopAlbumSelectedCommand { get; private set; }

        /// <summary>
        /// Identifies this page to the radio base class as the source of stations played from it.
        /// </summary>
        protected override RadioPlaySource RadioSource
        {
            get { return RadioPlaySource.MoreFromArtist; }
        }

        public override bool ShowDelete
        {
            get { return false; }
        }

        public override bool ShowOffline
        {
            get { return true; }
        }

        public override bool ShowRefresh
        {
            get { return false; }
        }

        /// <summary>
        /// Set through SetProperty so bound views are notified. Clear empties it and LoadData then
        /// sets it to the resolved artist name.
        /// </summary>
        public string ArtistNameParam
        {
            get
            {
                return _artistNameParam;
            }
            private set
            {
                SetProperty(ref _artistNameParam, value);
            }
        }

        /// <summary>
        /// The number of randomly chosen mixes shown as featured stations, and the number of
        /// randomly chosen similar artists.
        /// </summary>
        public const int MaxFeaturedStations = 3;
        public const int MaxSimilarArtists = 5;

        public OptimisedObservableCollection<TweetDisplayAdapter> Tweets { get; private set; }
        public OptimisedObservableCollection<Artist> SimilarArtists { get; private set; }
        public OptimisedObservableCollection<GigDisplayAdapter> Gigs { get; private set; }
        public OptimisedObservableCollection<Product> TopSongs { get; private set; }
        public OptimisedObservableCollection<Product> TopAlbums { get; private set; }

        #endregion Properties

        /// <summary>
        /// Loads all the data into the viewmodel using the model
        /// </summary>
        /// <param name="artistId">The artist id.</param>
        // ReSharper disable once UnusedMethodReturnValue.Global
        public async Task LoadData(string artistId, string artistName)
        {
            // The progress scope wraps the whole load, including the awaited fetch, and is
            // disposed even if the fetch throws.
            using (ApplicationProgress.Begin("LoadData"))
            {
                // Clearing before the await means data from a previously shown artist is not
                // displayed while the new details load.
                Clear();
                LoadData();
                var artistsView = await MoreFromArtist.GetArtistDetailsAsync(artistId, artistName);

                // A blank or whitespace-only name such as "  " falls back to the name in the
                // fetched details.
                _cachedArtistName = !string.IsNullOrWhiteSpace(artistName) ? artistName : artistsView.ArtistDetails.Name;
                ArtistNameParam = _cachedArtistName;

                if (artistsView.TopSongs != null)
                {
                    TopSongs.ReplaceWith(artistsView.TopSongs.Take(MaxStoreSongs));                    
                }

                if (artistsView.TopAlbums != null)
                {
                    TopAlbums.ReplaceWith(artistsView.TopAlbums.Take(MaxStoreAlbums));                    
                }

                if (artistsView.Tweets != null)
                {
                    Tweets.ReplaceWith(artistsView.Tweets.Select(x => new TweetDisplayAdapter(x)));
                }

                if (artistsView.SimilarArtists != null)
                {
                    // Shuffles, then keeps five. For example, 8 similar artists yield 5 picked at
                    // random, so the selection and its order can change on each load.
                    SimilarArtists.ReplaceWith(artistsView.SimilarArtists.OrderBy(x => Random.NextDouble()).Take(MaxSimilarArtists));
                }

                if (artistsView.Gigs != null)
                {
                    // All gigs are kept, sorted by ascending start time and wrapped for display.
                    Gigs.ReplaceWith(
                        artistsView.Gigs.OrderBy(x => x.StartTime).Select(x => new GigDisplayAdapter(x)));
                }

                if (artistsView.Mixes != null)
                {
                    // Shuffles the mixes, keeps at most three, and wraps each one as a standard
                    // radio station bound to the dispatcher.
                    var mixes =
                        artistsView.Mixes.OrderBy(x => Random.NextDouble())
                            .Take(MaxFeaturedStations)
                            .Select(
                                x =>
                                    new ObservableRadioStation(Dispatch,
                                        x.ToRadioStation(RadioStationKind.Standard)));

                    RadioStations.ReplaceWith(mixes);
                }
            }
        }

        /// <summary>
        /// Resets the name and empties all six collections, including the base class's
        /// RadioStations.
        /// </summary>
        public void Clear()
        {
            ArtistNameParam = string.Empty;
            TopSongs.Clear();
            TopAlbums.Clear();
            RadioStations.Clear();
            Tweets.Clear();
            SimilarArtists.Clear();
            Gigs.Clear();
        }

        public override void LogSnapView(string callingType)
        {
            base.LogSnapView(callingType);
            // Runs after the base logging and additionally records a snap-view event for the
            // calling type.
            MusicAnalytics.LogAction(AnalyticsEventType.SnapViewActivated, callingType, false);
        }

        /// <summary>
        /// A null artist throws. Otherwise the click is logged with the artist id, then the page
        /// navigates to ArtistDetails with that id and name.
        /// </summary>
        private void OnGoToSimilarArtistCommand(Artist artist)
        {
            if (artist == null)
            {
                throw new ArgumentNullException("artist");
            }

            MusicAnalytics.LogAction(AnalyticsEventType.ArtistSimilarArtistClicked, artist.Id, false);

            INavigationParameters navigationProps = NavigationParameters.ForIdAndName(artist.Id, artist.Name);

            Navigation.NavigateTo<ArtistDetails>(navigationProps);
        }

        /// <summary>
        /// Does nothing when no details are loaded, or when the player's current playlist name
        /// equals the artist name. Pressing it again therefore does not restart a station for an
        /// artist whose playlist is already playing.
        /// </summary>
        private async void OnPlayCreateRadioCommand()
        {
            const RadioPlaySource source = RadioPlaySource.CreateRadio;

            if (MoreFromArtist.ArtistDetails != null)
            {
                string artistName = MoreFromArtist.ArtistDetails.Name;

                if (Player.CurrentPlaylistName != artistName)
                {
                    using (ApplicationProgress.Begin("OnPlayCreateRadioCommand"))
                    {
                        CreateArtistModel artist = new CreateArtistModel(Dispatch, artistName);
                        // The artwork is looked up by artist name and assigned before the station
                        // starts playing.
                        artist.Artwork = await ArtistImageProvider.GetArtistImageUrl(artist.Name);
                        await RadioPlayer.PlayCreateRadioStation(new List<ICreateArtist>() { artist }, source);
                    }
                }
            }
        }

        /// <summary>
        /// A null tweet throws. A tweet missing either its handle or its id returns without logging
        /// or launching anything.
        /// </summary>
        private async void OnGoToTweetCommand(TweetDisplayAdapter tweet)
        {
            if (tweet == null)
            {
                throw new ArgumentNullException("tweet");
            }

            if (string.IsNullOrEmpty(tweet.DisplayHandle) || string.IsNullOrEmpty(tweet.Id))
            {
                return;
            }
            var handle = tweet.DisplayHandle;
            if (!string.IsNullOrEmpty(handle))
            {
                handle = handle.TrimStart('@');
            }
            var url = string.Format("https://twitter.com/{0}/status/{1}", handle, tweet.Id);

            MusicAnalytics.LogAction(AnalyticsEventType.ArtistTweetClicked);
            await Launcher.LaunchUriAsync(new Uri(url));
        }

        /// <summary>
        /// Reads the id and name straight from the model's details, so ArtistDetails must already
        /// be loaded.
        /// </summary>
        private void OnImageGalleryNavigateCommand()
        {
            INavigationParameters navigationProps = NavigationParameters.ForIdAndName(
                MoreFromArtist.ArtistDetails.Id, MoreFromArtist.ArtistDetails.Name);

            Navigation.NavigateTo<PictureGallery>(navigationProps);
        }

        /// <summary>
        /// First builds a URL from the gig's coordinates, with the full venue escaped as the title.
        /// For example, latitude 51.5 and longitude -0.1 give map=51.5,-0.1,12/title=...
        /// </summary>
        private async void OnGoToGigCommand(GigDisplayAdapter gig)
        {
            string searchGigUrl = "http://here.com/map={0},{1},12/title={2}";

            var url = string.Format(searchGigUrl, gig.Latitude, gig.Longitude, Uri.EscapeDataString(gig.FullVenue));

            // if gig has no lat lon do a normal search lookup on here.com
            if (gig.Latitude.Equals(0) && gig.Longitude.Equals(0))
            {
                // When both coordinates are zero, falls back to a free-text lookup on the escaped
                // SearchVenue. With no SearchVenue either, it returns without logging or
                // launching.
                if (!string.IsNullOrEmpty(gig.SearchVenue))
                {
                    string searchFreeTextGigUrl = "http://here.com/whereis/{0}";
                    url = string.Format(searchFreeTextGigUrl, Uri.EscapeDataString(gig.SearchVenue));
                }
                else
                {
                    return;
                }
            }

            MusicAnalytics.LogAction(AnalyticsEventType.ArtistGigClicked);
            await Launcher.LaunchUriAsync(new Uri(url));
        }

        /// <summary>
        /// Launches only when details are loaded and WikipediaUrl parses as an absolute URI. A
        /// missing or relative URL does nothing and raises no error.
        /// </summary>
        private async void OnWikipediaUrlNavigateCommand()
        {
            Uri uri = null;
            if (MoreFromArtist.ArtistDetails != null &&
                Uri.TryCreate(MoreFromArtist.ArtistDetails.WikipediaUrl, UriKind.Absolute, out uri) &&
                uri != null)
            {
                await Launcher.LaunchUriAsync(uri);
            }
        }

        private async void OnLicenseUrlNavigateCommand()
        {
            // Opens a fixed license page, independent of the loaded artist.
            await Launcher.LaunchUriAsync(new Uri("http://en.wikipedia.org/wiki/Wikipedia:Text_of_Creative_Commons_Attribution-ShareAlike_3.0_Unported_License"));
        }

        /// <summary>
        /// Logs whatever event type the view passes as the command parameter.
        /// </summary>
        private void OnRecordAnalyticsEventCommand(AnalyticsEventType eventType)
        {
            MusicAnalytics.LogAction(eventType);
        }

        /// <summary>
        /// Skips the song when either its own id or the id of the product it is TakenFrom is blank.
        /// Otherwise it publishes the song id to the event's subscribers and then logs a track
        /// download click.
        /// </summary>
        private void OnTopSongSelectedCommand(Product song)
        {
            if (string.IsNullOrWhiteSpace(song.Id) == true || string.IsNullOrWhiteSpace(song.TakenFrom.Id) == true)
            {
                return;
            }

            var productPageOpenedEvent = new ProductPageOpenedEvent();
            productPageOpenedEvent.ProductId = song.Id;
            EventAggregator.Publish(productPageOpenedEvent);

            MusicAnalytics.LogAction(AnalyticsEventType.DownloadTrackButtonClicked, song.Id);
        }

        /// <summary>
        /// Unlike songs, an album needs only its own id. It publishes the album id and then logs an
        /// album download click.
        /// </summary>
        private void OnTopAlbumSelectedCommand(Product album)
        {                
            if (string.IsNullOrWhiteSpace(album.Id) == true)
            {
                return;
            }

            var productPageOpenedEvent = new ProductPageOpenedEvent();
            productPageOpenedEvent.ProductId = album.Id;
            EventAggregator.Publish(productPageOpenedEvent);

            MusicAnalytics.LogAction(AnalyticsEventType.DownloadAlbumButtonClicked, album.Id);
        }
    }
}

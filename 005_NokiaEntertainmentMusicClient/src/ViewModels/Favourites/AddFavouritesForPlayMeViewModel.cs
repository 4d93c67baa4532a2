using Nokia.Entertainment.Music.Client.Models.Favourites;
using Nokia.Entertainment.Music.Client.Models.Image;
using Nokia.Entertainment.Music.Client.Strings;
using Nokia.Music.Features;
using Nokia.Music.Features.Platform;
using Nokia.Music.Features.Player;
using Nokia.Entertainment.Music.Client.Models.Radio;
using Nokia.Entertainment.Music.Client.Models.Radio.Create;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Nokia.Entertainment.Music.Client.Commands;
using Nokia.Entertainment.Music.Client.Models.Search;
using Nokia.Entertainment.Music.Client.Models.Thumbs;
using Nokia.Music.Features.Utilities.Collections;
using Windows.ApplicationModel.Search;
using Nokia.Entertainment.Music.Client.Models.Application;

namespace Nokia.Entertainment.Music.Client.ViewModels.Favourites
{
    /// <summary>
    /// View model class for the Favourites > PlayMe First Time view
    /// </summary>
    internal sealed class AddFavouritesForPlayMeViewModel : ViewModelBase
    {
        /// <summary>
        /// Maximum number of Artists that can be added
        /// </summary>
        private const int MaxArtistItems = 4;

        private string _searchTerm;
        /// <summary>
        /// Text field for the first time introductory message
        /// </summary>
        private readonly string _welcomeText1 = Translation.AddThreeFavouriteArtistsAddFirstMessage;
        /// <summary>
        /// Text field for adding more than 1 artist message 
        /// </summary>
        private readonly string _welcomeText2 = Translation.AddThreeFavouriteArtistsAddMoreMessage;
        /// <summary>
        /// Text field for adding once message
        /// </summary>
        private readonly string _welcomeText3 = Translation.AddThreeFavouriteArtistsAddSecondMessage;
        /// <summary>
        /// Text field for the 3 artists have been added message
        /// </summary>
        private readonly string _welcomeText4 = Translation.AddThreeFavouriteArtistsNoMoreMessage;
           
        /// <summary>
        /// _welcomeText is used to display the introduction message text within the Add Favourites for Playme First Time view.
        /// The text changes depending on the status of the overall page.
        /// </summary>
        private string _welcomeText;

        /// <summary>
        /// Construct a AddFavouritesForPlayMeViewModel.
        /// </summary>
        /// <param name="dispatcher">Used to invoke methods on the main UI thread.</param>
        public AddFavouritesForPlayMeViewModel(Nokia.Music.Features.Platform.IDispatcher dispatcher) : base(dispatcher)
        {
            // Artists is created once here and then only cleared, so view bindings to this
            // instance stay valid.
            Artists = new OptimisedObservableCollection<ICreateArtist>();
            SkipCommand = new DelegateCommand(OnSkipCommand);
            // The command parameter is not read; the station is built from the whole Artists
            // collection.
            PlayMePressedCommand = new DelegateCommand<ICreateArtist>(OnPlayMePressedCommand);
            // Artists must be created before this call, because UpdateWelcomeText returns early
            // while Artists is null.
            UpdateWelcomeText();
        }

        /// <summary>
        /// Stores Artists as CreateArtistModel.
        /// </summary>
        public OptimisedObservableCollection<ICreateArtist> Artists { get; private set; }

        /// <summary>
        /// This will display the introduction message text within the Add Favourites for Playme First Time view.
        /// The text changes depending on the status of the overall page.
        /// </summary>
        public string WelcomeText
        {
            get { return _welcomeText; }

            private set { SetProperty(ref _welcomeText, value); }
        }

        /// <summary>
        /// This gets and sets search term from search bar.
        /// </summary>
        public string SearchTerm
        {
            get { return _searchTerm; }
            set
            {
                SetProperty(ref _searchTerm, value);
            }
        }

        /// <summary>
        /// Used to inject an instance to a RadioPlayer provider.
        /// </summary>
        [Inject]
        public IRadioPlayer RadioPlayer { private get; set; }

        /// <summary>
        /// Used to inject an instance of an AddFavouritesForPlayMeModel
        /// </summary>
        [Inject]
        public IAddFavouritesForPlayMeModel AddFavouritesForPlayMeModel { private get; set; }

        /// <summary>
        /// Used to inject an instance of an ApplicationSearch
        /// </summary>
        [Inject]
        public IApplicationSearch ApplicationSearch { private get; set; }

        /// <summary>
        /// Used to inject an instance of an ArtistImageProvider
        /// </summary>
        [Inject]
        public IArtistImageProvider ArtistImageProvider { private get; set; }

        /// <summary>
        /// Used to inject an instance of an ThumbsControlModel
        /// </summary>
        [Inject]
        public IThumbsControlModel ThumbsControlModel { private get; set; }

        /// <summary>
        /// SkipCommand property used to set Command property value for the Skip HyperlinkButton.
        /// </summary>
        public ICommand SkipCommand { get; private set; }

        /// <summary>
        /// PlayMePressedCommand property used to set Command property value for the Playme button.
        /// </summary>
        public ICommand PlayMePressedCommand { get; private set; }

        /// <summary>
        /// Destory any searchbox results/history when skipping or pressing playme.
        /// </summary>
        public event Action ClearCalled;

        /// <summary>
        /// Disable the search box once the maximum number of artists has been added.
        /// </summary>
        public event Action DisableSearchBox;

        /// <summary>
        /// Enable the search box again when the details are cleared.
        /// </summary>
        public event Action EnableSearchBox;

        /// <summary>
        /// This is used to add an artist to the Artists collection.
        /// </summary>
        /// <param name="artistName">Artist name from search control.</param>
        public void ArtistSearchResultChosen(string artistName)
        {
            // A null or empty name is ignored, and so is any choice once the collection holds
            // MaxArtistItems entries.
            if (Artists.Count < MaxArtistItems && !string.IsNullOrEmpty(artistName))
            {
                //If it is the first item being added, add the placeholder item also.
                if (Artists.Count == 0)
                {
                    // The placeholder takes one of the MaxArtistItems slots, so the limit of 4
                    // allows three artists plus the placeholder.
                    Artists.Insert(0, new PlayMePlaceholderButton());
                }
                else
                {
                    //do not add artist if it has already been added to the collection.
                    if (Artists.Any(x => x.Name == artistName)) return;                    
                }

                //Add artist
                var artist = new CreateArtistModel(Dispatch, artistName);
                // New artists go in at index 0, so the placeholder added first always stays last
                // and the newest artist shows first.
                Artists.Insert(0, artist);
                // Clearing the term empties the search box so the next artist can be typed
                // straight away.
                SearchTerm = string.Empty;

                UpdateWelcomeText();

                //Populate the artwork outside of the creation of the artist model so that it can be added to the collection and trigger a UI update as soon as possible.
                Dispatch.ToUiLazy(() => PopulateArtworkAsync(artist));

                //disable search box if all 3 artists are added.
                if (Artists.Count == MaxArtistItems && DisableSearchBox != null)
                {
                    DisableSearchBox();
                }
            }
        }

        /// <summary>
        /// This is used to set the term in the search box after a keyboard search submission.
        /// </summary>
        /// <param name="queryString">String contain the text that was submitted.</param>
        public void SearchQuerySubmitted(string queryString)
        {
            // The submitted text is echoed back with a trailing space appended.
            SearchTerm = string.Format("{0} ", queryString);
        }

        /// <summary>
        /// This is used to obtain a list of search suggestions based on the user input.  The user has the option of selecting an item from the suggested results, or can submit their own value.
        /// </summary>
        /// <param name="searchSuggestionsRequest">Current suggestions awaiting results.</param>
        /// <param name="queryString">String that is typed by the user.</param>
        public async Task GetSearchSuggestions(SearchSuggestionsRequest searchSuggestionsRequest, string queryString)
        {
            await ApplicationSearch.GetSearchSuggestions(searchSuggestionsRequest, queryString, true);
        }       

        /// <summary>
        /// Clear all added artists and reset search.
        /// </summary>
        public void ClearDetails()
        {
          // An empty collection is left alone, so Clear and its change notification only happen
          // when there is something to remove.
          if(Artists!=null && Artists.Count>0)
            {
                Artists.Clear();
            }

            if (ClearCalled != null)
            {
                ClearCalled();
            }

            SearchTerm = string.Empty;
            // With the collection now empty this resets the message to the first-time text.
            UpdateWelcomeText();

            FireEnableSearchBox();
        }

        /// <summary>
        /// This downloads the artist's artwork image and then assigns it to the view model.
        /// </summary>
        /// <param name="artistModel">The artist whose artwork is populated.</param>
        private async Task PopulateArtworkAsync(CreateArtistModel artistModel) 
        {
            // The artist is already in the collection and shown by now; only its Artwork is filled
            // in later, once the URL arrives.
            artistModel.Artwork = await ArtistImageProvider.GetArtistImageUrl(artistModel.Name);          
        }

        /// <summary>
        /// Update welcome text for remaining artists information slots.
        /// </summary>
        private void UpdateWelcomeText()
        {
            // The constructor creates Artists before calling this, so the null guard only matters
            // if the method is reached earlier.
            if (Artists == null) return;

            // Count includes the placeholder, so 1 cannot happen after an add; 2 means one artist
            // chosen, 3 means two, and 4 means all three.
            switch (Artists.Count)
            {
                // An empty collection and the unreachable count of 1 both show the first-time
                // message.
                case 0:
                case 1:
                    {
                        WelcomeText = _welcomeText1;
                    }
                    break;

                case 2:
                    {
                        WelcomeText = _welcomeText2;
                    }
                    break;
                case 3:
                    {
                        WelcomeText = _welcomeText3;
                    }
                    break;
                case 4:
                    {
                        WelcomeText = _welcomeText4;
                    }
                    break;

                // Counts above MaxArtistItems cannot be reached through ArtistSearchResultChosen
                // and fall back to the first-time message.
                default:
                    {
                        WelcomeText = _welcomeText1;
                    }
                    break;
            }
        }

        /// <summary>
        /// Skip onboarding and dismiss screen.
        /// </summary>
        private void OnSkipCommand()
        {                     
            // Navigation and dismissal come before ClearDetails, which then empties the collection
            // and raises ClearCalled and EnableSearchBox.
            Navigation.NavigateHome(string.Empty);     
            AddFavouritesForPlayMeModel.DismissAddFavourites(true);
            ClearDetails();
            // ClearDetails has already raised EnableSearchBox, so the view receives this event
            // twice on skip.
            FireEnableSearchBox();
        }

        /// <summary>
        /// Save favourites, play create and dismiss screen.
        /// </summary>
        /// <param name="artist">The command parameter (not used).</param>
        private async void OnPlayMePressedCommand(ICreateArtist artist)
        {
            using (ApplicationProgress.Begin("OnPlayMePressedCommand"))
            {
                // The flag is set before playback starts so the thumbs control can tell this play
                // came from the first-time screen.
                ThumbsControlModel.LastPlayWasPlayMeFirstTime = true;

                // Get only created artists ignoring the placeholder.
                var artists = Artists.Where(x => x.GetType() != typeof(PlayMePlaceholderButton)).ToList();

                // Can not add favourite for play me first time because play at the same time.
                await RadioPlayer.PlayCreateRadioStation(artists, RadioPlaySource.CreateRadioSetup);

                Navigation.NavigateHome(string.Empty);
                // if play menu first time then should save for the whole artist list.
                AddFavouritesForPlayMeModel.DismissAddFavourites(false);

                // Saving favourites is queued after navigation and dismissal rather than awaited
                // here, so the screen closes without waiting for the save to finish.
                Dispatch.ToUiLazy(async () =>
                {
                    await AddFavouritesForPlayMeModel.AddFavourites(artists);
                });
            }

            // Empty any artists.
            ClearDetails();
        }

        /// <summary>
        /// Raising the event does nothing when no handler is attached.
        /// </summary>
        private void FireEnableSearchBox()
        {
            if (EnableSearchBox != null)
            {
                EnableSearchBox();
            }
        }

        /// <summary>
        /// A helper class used to inject the play me first time placeholder button for the Artists collection.
        /// This class will not be used to create the radio station.
        /// </summary>
        public sealed class PlayMePlaceholderButton : ICreateArtist
        {
            /// <summary>
            /// Not current used.
            /// </summary>
            public string Name { get; private set; }
            /// <summary>
            /// Not current used.
            /// </summary>
            public Uri Artwork { get; private set; }
        }
    }
}

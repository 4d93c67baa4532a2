/*
 * Loads an artist's tweets through a freshly created music client and shows them as entries in an
 * observable list. The list is replaced on the UI dispatcher once results arrive, and a failed
 * response hands off to the generic error-and-go-back handling. Because one instance is shared
 * across artists, NavigatedToHook clears the previous tweets and name. Tapping an entry opens the
 * Twitter profile of the retweeter, or of the tweeter for an ordinary tweet, in the web browser.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Nokia.Music;
using Nokia.Music.Features.Utilities.Collections;
using Nokia.Music.Private;
using Nokia.Music.Private.Types;
using Nokia.Utilities.Phone.Input;
using Nokia.Utilities.Phone.Tasks;
using Windows.System;
using Nokia.Media.MusicClient.Translations;

namespace Nokia.Media.MusicClient.ViewModels.Store
{
    public class ArtistTweetsListViewModel : MusicViewModelBase
    {
        readonly IPhoneTasks _phoneTasks;
        IMusicClientFactory _musicClientFactory;
        string _artistName;
        bool _commandInProgress;
        
        /// <summary>
        /// Both dependencies come from the caller; the client factory is used once per
        /// GetTweetsAsync call.
        /// </summary>
        public ArtistTweetsListViewModel(IMusicClientFactory musicClientFactory, IPhoneTasks phoneTasks)
        {
            this._musicClientFactory = musicClientFactory;
            this._phoneTasks = phoneTasks;
            this.Tweets = new OptimisedObservableCollection<ArtistTweetsListViewEntry>();
            this.ArtistTweetsListNavigateCommand = new DelegateCommand<ArtistTweetsListViewEntry>(this.OnArtistTweetsListNavigateCommand);
        }
        
        public string ArtistName
        {
            get
            {
                return this._artistName;
            }
            set
            {
                this.SetProperty(ref this._artistName, value, "ArtistName");
            }
        }

        public ICommand ArtistTweetsListNavigateCommand { get; private set; }
        
        /// <summary>
        /// Only the view model can change it; OnCompleted sets it back to false whether the request
        /// succeeded or failed.
        /// </summary>
        public bool CommandInProgress
        {
            get
            {
                return this._commandInProgress;
            }
            private set
            {
                this.SetProperty(ref this._commandInProgress, value, "CommandInProgress");
            }
        }
        
        public OptimisedObservableCollection<ArtistTweetsListViewEntry> Tweets { get; set; }

        protected override void NavigatedToHook()
        {
            // we need to reset these values when navigating to a different artist
            // as it uses a shared instance of this viewmodel
            this.Tweets.Clear();
            this.ArtistName = null;
            base.NavigatedToHook();
        }

        /// <summary>
        /// Creates a new client for each request and awaits the response before handing it to
        /// OnCompleted.
        /// </summary>
        public async Task GetTweetsAsync(string artistId)
        {
            var musicClient = this._musicClientFactory.Create();
            var response = await musicClient.GetTweetsForArtistAsync(artistId);
            this.OnCompleted(response);
        }

        private void OnArtistTweetsListNavigateCommand(ArtistTweetsListViewEntry artistTweet)
        {
            // The tapped entry is used, so the profile opened comes from that tweet.
            if
 (artistTweet == null)
            {
                // A null command parameter is ignored rather than dereferenced.
                return;
            }
            string handle;
            if (artistTweet.IsRetweet)
            {
                handle = artistTweet.Tweet.Retweeter.DisplayName;
            }
            else
            {
                handle = artistTweet.Tweet.Tweeter.DisplayName;
            }
            // The profile address is built from the DisplayName of whichever user was chosen
            // above.
            var url = "http://www.twitter.com/" + handle;
            this._phoneTasks.LaunchWebBrowser(url);
        }

        private void OnCompleted(ListResponse<Tweet> response)
        {
            this.CommandInProgress = false;
            if (response.Succeeded)
            {
                // Entries are built before dispatching, so the UI thread only clears and refills
                // the collection.
                IList<ArtistTweetsListViewEntry> parsedResults = (from x in response.Result select new ArtistTweetsListViewEntry() { Tweet = x }).ToList();
                ApplicationDispatcher.UiDispatch(
                    () =>
                    {
                        this.Tweets.Clear();
                        this.Tweets.AddRange(parsedResults, int.MaxValue);
                    });
                return;
            }
            // Failure leaves the current list unchanged and delegates to the base error handling.
            this.GenericErrorGoBack(response);
        }
    }


    /// <summary>
    /// Wraps one tweet for binding and derives retweet details from whether Tweet.Retweeter is set;
    /// Tweet must be assigned before these properties are read.
    /// </summary>
    public class ArtistTweetsListViewEntry : PropertyChangedRaisingBase
    {
        /// <summary>
        /// Together the constants frame a XAML Section/Paragraph fragment in the presentation
        /// namespace, with the highlighted part as a white Run.
        /// </summary>
        const string PreParagraphString = "<Section xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\"><Paragraph>";
        const string PostParagraphString = "</Paragraph></Section>";
        const string HighlightFormatString = "<Run Foreground=\"White\">{0}</Run>";

        /// <summary>
        /// Returns null for ordinary tweets; for a retweet, inserts the retweeter's DisplayHandle,
        /// wrapped in the white Run, into the localised "retweeted by" format and encloses the
        /// result in the Section markup.
        /// </summary>
        public string FormattedRetweeterString
        {
            get
            {
                if (this.IsRetweet)
                {
                    return PreParagraphString + string.Format(Resource.TwitterRetweetedBy, string.Format(HighlightFormatString, this.Tweet.Retweeter.DisplayHandle)) + PostParagraphString;
                }
                return null;
            }
        }
        public bool IsRetweet
        {
            get
            {
                return this.Tweet.Retweeter != null;
            }
        }
        public Tweet Tweet { get; set; }
    }
}

using System;
using System.Threading.Tasks;
using Nokia.Music;
using Nokia.Music.Features.Utilities.Collections;
using Nokia.Music.Private;
using Nokia.Utilities.Phone;
using Nokia.Utilities.Phone.Application;

namespace Nokia.Media.MusicClient.Models.Search
{
    /// <summary>
    /// Base for type-ahead suggestions; subclasses only choose whether the service returns artist
    /// names or general search terms.
    /// </summary>
    public abstract class SearchSuggestions : ISearchSuggestions
    {
        // Serialises dispatching of suggestion updates to the UI thread
        private readonly object _padlock = new object();
        private event EventHandler<SearchSuggestionsEventArgs> OnSearchCompleted;
        private const int MaxSuggestions = 4;
        // Id of the most recently issued request; guarded by _padlock
        private Guid _latestRequestId;
        public abstract bool SuggestOnlyArtists { get; }

        #region Constructors

        protected SearchSuggestions()
        {
            Suggestions = new OptimisedObservableCollection<string>();
        }

        #endregion Constructors

        #region Events

        public event EventHandler<SearchSuggestionsEventArgs> SearchCompleted
        {
            add { OnSearchCompleted += value; }
            remove { OnSearchCompleted -= value; }
        } 

        #endregion

        #region Injected Dependencies

        [Inject]
        public IApplicationDispatcherService Dispatcher { private get; set; }

        [Inject]
        public IMusicClientFactory MusicClientFactory { private get; set; }

        #endregion Injected Dependencies

        #region Public Properties

        public OptimisedObservableCollection<string> Suggestions { get; private set; } 

        #endregion Public Properties

        public void Clear()
        {
            Suggestions.Clear();
        }

        /// <summary>
        /// Null or empty input is ignored and leaves the current suggestions unchanged, so callers
        /// clear explicitly via Clear.
        /// </summary>
        public async Task Search(string searchTerm)
        {
            if(!String.IsNullOrEmpty(searchTerm))
            {
                // get suggestions from music client
                Guid requestId = Guid.NewGuid();
                lock (_padlock)
                {
                    _latestRequestId = requestId;
                }
                // A fresh client per call; the request id is compared with the response id and the
                // latest issued id before the collection is touched.
                IMusicClient musicClient = MusicClientFactory.Create();
                ListResponse<string> suggestionsResponse;
                if (SuggestOnlyArtists)
                {
                    suggestionsResponse = await musicClient.GetArtistSearchSuggestionsAsync(searchTerm, MaxSuggestions,
                        requestId);
                }
                else
                {
                    suggestionsResponse = await musicClient.GetSearchSuggestionsAsync(searchTerm, MaxSuggestions,
                        requestId);
                }

                // marshal updates to suggestions property to ui thread
                lock (_padlock)
                {
                    bool isLatestRequest = requestId == _latestRequestId;
                    Dispatcher.UiDispatch(() =>
                    {
                        // A null response, a null result, a mismatched or superseded request id is dropped
                        // silently and no SearchCompleted is raised.
                        if (isLatestRequest && suggestionsResponse != null && suggestionsResponse.Result != null && requestId == suggestionsResponse.RequestId)
                        {
                            // update suggestions collection in model with a different set of suggestions
                            Suggestions.ReplaceWith(suggestionsResponse, MaxSuggestions);

                            // notify listeners suggestions respose (the response is the sender: listeners read its status)
                            EventHandler<SearchSuggestionsEventArgs> handler = OnSearchCompleted;
                            if (handler != null) handler(suggestionsResponse, new SearchSuggestionsEventArgs(Suggestions));
                        }
                    });
                }
            }
        }
    }
}

// Stand-in for Windows.UI.Xaml.Controls.SearchBoxSuggestionsRequestedEventArgs (Windows Runtime).
using Windows.ApplicationModel.Search;

namespace Windows.UI.Xaml.Controls
{
    public sealed class SearchBoxSuggestionsRequestedEventArgs
    {
        internal SearchBoxSuggestionsRequestedEventArgs(string queryText, SearchSuggestionsRequest request)
        {
            QueryText = queryText;
            Request = request;
        }

        public string QueryText { get; }

        public SearchSuggestionsRequest Request { get; }

        public string Language => "en-US";
    }
}

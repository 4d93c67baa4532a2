// Stand-in for Windows.UI.Xaml.Controls.SearchBoxQuerySubmittedEventArgs (Windows Runtime).
namespace Windows.UI.Xaml.Controls
{
    public sealed class SearchBoxQuerySubmittedEventArgs
    {
        internal SearchBoxQuerySubmittedEventArgs(string queryText)
        {
            QueryText = queryText;
        }

        public string QueryText { get; }

        public string Language => "en-US";
    }
}

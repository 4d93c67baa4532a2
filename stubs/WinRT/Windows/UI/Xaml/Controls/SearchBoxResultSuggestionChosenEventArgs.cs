// Stand-in for Windows.UI.Xaml.Controls.SearchBoxResultSuggestionChosenEventArgs (Windows Runtime).
namespace Windows.UI.Xaml.Controls
{
    public sealed class SearchBoxResultSuggestionChosenEventArgs
    {
        internal SearchBoxResultSuggestionChosenEventArgs(string tag)
        {
            Tag = tag;
        }

        public string Tag { get; }
    }
}

namespace Nokia.Entertainment.Music.Client.Views.Search
{
    using Nokia.Entertainment.Music.Client.ViewModels.Store;

    /// <summary>
    /// Fixes the generic page base to the search results view model, giving XAML a non-generic
    /// root class to derive from.
    /// </summary>
    internal abstract class SearchResultsViewTypeDef : MusicPageBase<SearchResultsViewModel>
    {
    }
}

namespace Nokia.Media.MusicClient.Pages.Store
{
    using Nokia.Media.MusicClient.DependencyInjection;
    using Nokia.Media.MusicClient.ViewModels.Store;

    /// <summary>
    /// This class is a replacement for the type that pages reference.
    /// </summary>
    [CoverageExclude]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "See above.")]
    public class SearchResultsCore : MusicPageBase<SearchResultsViewModel>
    {
        /// <summary>
        /// Abstract method to get the view model object from the page
        /// </summary>
        /// <returns></returns>
        protected override SearchResultsViewModel GetViewModel()
        {
            // Search results come from the locator's SearchResultsViewModel; the class keeps the
            // type that pages reference while the view model does the work.
            return ViewModelLocator.SearchResultsViewModel;
        }
    }
}

/*
 * Ties the search page base to its view model by overriding GetViewModel to return the locator's
 * GigFinderSearchViewModel instance.
 */
namespace Nokia.Media.MusicClient.Pages.GigFinder
{
    using Nokia.Media.MusicClient.DependencyInjection;
    using Nokia.Media.MusicClient.ViewModels.GigFinder;
    using Nokia.Media.MusicClient.Pages;

    [CoverageExcludeAttribute]
    public class GigFinderSearchCore : MusicPageBase<GigFinderSearchViewModel>
    {
        protected override GigFinderSearchViewModel GetViewModel()
        {
            return ViewModelLocator.GigFinderSearchViewModel;
        }
    }
}

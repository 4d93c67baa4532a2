/*
 * Ties the page base to its view model by overriding GetViewModel to return the GigFinderViewModel
 * exposed by ViewModelLocator.
 */
namespace Nokia.Media.MusicClient.Pages.GigFinder
{
    using Nokia.Media.MusicClient.DependencyInjection;
    using Nokia.Media.MusicClient.ViewModels.GigFinder;
    using Nokia.Media.MusicClient.Pages;

    [CoverageExcludeAttribute]
    public class GigFinderMainCore : MusicPageBase<GigFinderViewModel>
    {
        protected override GigFinderViewModel GetViewModel()
        {
            return ViewModelLocator.GigFinderViewModel;
        }
    }
}

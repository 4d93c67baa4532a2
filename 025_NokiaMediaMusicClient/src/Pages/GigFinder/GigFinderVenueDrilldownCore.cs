/*
 * Ties the venue drilldown page base to its view model by overriding GetViewModel to return the
 * locator's GigFinderVenueDrilldownViewModel instance.
 */
namespace Nokia.Media.MusicClient.Pages.GigFinder
{
    using Nokia.Media.MusicClient.DependencyInjection;
    using Nokia.Media.MusicClient.ViewModels.GigFinder;
    using Nokia.Media.MusicClient.Pages;

    [CoverageExcludeAttribute]
    public class GigFinderVenueDrilldownCore : MusicPageBase<GigFinderVenueDrilldownViewModel>
    {
        protected override GigFinderVenueDrilldownViewModel GetViewModel()
        {
            return ViewModelLocator.GigFinderVenueDrilldownViewModel;
        }
    }
}

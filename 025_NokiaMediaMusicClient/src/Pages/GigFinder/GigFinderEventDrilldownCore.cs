/*
 * Gives the gig finder event drilldown page its view model. It reads the shared instance from the
 * view model locator.
 */
using Nokia.Media.MusicClient.ViewModels.GigFinder;

namespace Nokia.Media.MusicClient.Pages.GigFinder
{
    [CoverageExclude]
    public class GigFinderEventDrilldownCore : MusicPageBase<GigFinderEventDrilldownViewModel>
    {
        protected override GigFinderEventDrilldownViewModel GetViewModel()
        {
            return DependencyInjection.ViewModelLocator.GigFinderEventDrilldownViewModel;
        }
    }
}

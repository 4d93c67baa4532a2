/*
 * Gives the gig finder artist drilldown page its view model. The shared instance is read from the
 * view model locator.
 */
using Nokia.Media.MusicClient.ViewModels.GigFinder;
using System.Diagnostics.CodeAnalysis;

namespace Nokia.Media.MusicClient.Pages.GigFinder
{
    [CoverageExclude]
    public class GigFinderArtistDrilldownCore : MusicPageBase<GigFinderArtistDrilldownViewModel>
    {
        protected override GigFinderArtistDrilldownViewModel GetViewModel()
        {
            return DependencyInjection.ViewModelLocator.GigFinderArtistDrilldownViewModel;
        }
    }
}

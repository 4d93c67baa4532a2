/*
 * Gives the product drilldown page base its view model, returned from the ViewModelLocator each
 * time GetViewModel is called.
 */
using Nokia.Media.MusicClient.DependencyInjection;
using Nokia.Media.MusicClient.ViewModels.Store;
namespace Nokia.Media.MusicClient.Pages.Store
{
    [CoverageExcludeAttribute]
    public class StoreProductDrilldownCore : MusicPageBase<StoreProductDrilldownViewModel>
    {
        protected override StoreProductDrilldownViewModel GetViewModel()
        {
            return ViewModelLocator.StoreProductDrilldownViewModel;
        }
    }
}

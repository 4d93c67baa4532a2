namespace Nokia.Media.MusicClient.Pages.Store
{
    using Nokia.Media.MusicClient.DependencyInjection;
    using Nokia.Media.MusicClient.ViewModels.Store;

    /// <summary>
    /// Wrapper class for StoreArtistPage
    /// </summary>
    [CoverageExclude]
    public class StoreArtistDrilldownCore : MusicPageBase<StoreArtistDrilldownViewModel>
    {
        /// <summary>
        /// Gets the view model of the page.
        /// </summary>
        /// <returns></returns>
        protected override StoreArtistDrilldownViewModel GetViewModel()
        {
            // The drill-down page wraps StoreArtistDrilldownViewModel from the locator, so artist
            // data flows only through that property.
            return ViewModelLocator.StoreArtistDrilldownViewModel;
        }
    }
}

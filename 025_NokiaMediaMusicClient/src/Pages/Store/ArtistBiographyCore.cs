namespace Nokia.Media.MusicClient.Pages.Store
{
    using Nokia.Media.MusicClient.DependencyInjection;
    using Nokia.Media.MusicClient.ViewModels.Store;

    /// <summary>
    /// Base class for artist biography
    /// </summary>
    [CoverageExclude]
    public class ArtistBiographyCore : MusicPageBase<ArtistBiographyViewModel>
    {
        /// <summary>
        /// Gets the view model of the page.
        /// </summary>
        /// <returns></returns>
        protected override ArtistBiographyViewModel GetViewModel()
        {
            // The biography page binds to the locator's ArtistBiographyViewModel; changing which
            // instance the locator returns changes what this page shows.
            return ViewModelLocator.ArtistBiographyViewModel;
        }
    }
}

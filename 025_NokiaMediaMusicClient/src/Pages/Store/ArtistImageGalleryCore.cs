namespace Nokia.Media.MusicClient.Pages.Store
{
    using Nokia.Media.MusicClient.DependencyInjection;
    using Nokia.Media.MusicClient.ViewModels.Store;

    /// <summary>
    /// Base class for artist Full Image gallery
    /// </summary>
    [CoverageExclude]
    public class ArtistImageGalleryFullCore : MusicPageBase<ArtistImageGalleryViewModel>
    {
        /// <summary>
        /// Gets the view model of the page.
        /// </summary>
        /// <returns></returns>
        protected override ArtistImageGalleryViewModel GetViewModel()
        {
            // Both gallery pages ask the locator for ArtistImageGalleryViewModel, so whether they
            // share state depends on whether the locator returns one instance.
            return ViewModelLocator.ArtistImageGalleryViewModel;
        }
    }

    /// <summary>
    /// Base class for artist Grid Image gallery
    /// </summary>
    [CoverageExclude]
    public class ArtistImageGalleryGridCore : MusicPageBase<ArtistImageGalleryViewModel>
    {
        /// <summary>
        /// Gets the view model of the page.
        /// </summary>
        /// <returns></returns>
        protected override ArtistImageGalleryViewModel GetViewModel()
        {
            // Same property as the full gallery; changing only one of the two calls would stop the
            // grid and full views binding to the same source.
            return ViewModelLocator.ArtistImageGalleryViewModel;
        }
    }
}

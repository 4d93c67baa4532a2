namespace Nokia.Media.MusicClient.Pages.Store
{
    using Nokia.Media.MusicClient.DependencyInjection;
    using Nokia.Media.MusicClient.ViewModels.Store;

    /// <summary>
    /// Artist Twitter list core
    /// </summary>
    [CoverageExclude]
    public class ArtistTweetsListCore : MusicPageBase<ArtistTweetsListViewModel>
    {
        /// <summary>
        /// Gets the view model of the page.
        /// </summary>
        /// <returns></returns>
        protected override ArtistTweetsListViewModel GetViewModel()
        {
            // The tweets list binds to the locator's ArtistTweetsListViewModel and has no other
            // source for its data.
            return ViewModelLocator.ArtistTweetsListViewModel;
        }
    }
}

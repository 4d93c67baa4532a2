namespace Nokia.Media.MusicClient.Pages.Share
{
    using Nokia.Media.MusicClient.DependencyInjection;
    using Nokia.Media.MusicClient.ViewModels.Share;

    /// <summary>
    /// base class
    /// </summary>
    [CoverageExclude]
    public class ShareCore : MusicPageBase<ShareViewModel>
    {
        /// <summary>
        /// Abstract method to get the view model object from the page
        /// </summary>
        /// <returns></returns>
        protected override ShareViewModel GetViewModel()
        {
            // Sharing depends on the locator's ShareViewModel, so whatever that property returns
            // is what this page binds to.
            return ViewModelLocator.ShareViewModel;
        }
    }
}

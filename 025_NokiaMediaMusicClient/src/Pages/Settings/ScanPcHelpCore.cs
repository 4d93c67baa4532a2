namespace Nokia.Media.MusicClient.Pages.Settings
{
    using Nokia.Media.MusicClient.DependencyInjection;
    using Nokia.Media.MusicClient.ViewModels.Settings;

    /// <summary>
    /// Base class for settings page
    /// </summary>
    public class ScanPcHelpCore : MusicPageBase<ScanViewModel>
    {
        /// <summary>
        /// Abstract method to get the view model object from the page
        /// </summary>
        /// <returns></returns>
        protected override ScanViewModel GetViewModel()
        {
            // The scan help page takes its view model from the shared locator rather than building
            // one, so it sees whatever instance the locator hands out.
            return ViewModelLocator.ScanViewModel;
        }
    }
}

namespace Nokia.Media.MusicClient.Pages.Settings
{
    using Nokia.Media.MusicClient.DependencyInjection;
    using Nokia.Media.MusicClient.ViewModels.Settings;

    /// <summary>
    /// Base class for settings page
    /// </summary>
    [CoverageExclude]
    public class VoucherRedeemedCore : MusicPageBase<VoucherRedeemedViewModel>
    {
        /// <summary>
        /// Abstract method to get the view model object from the page
        /// </summary>
        /// <returns></returns>
        protected override VoucherRedeemedViewModel GetViewModel()
        {
            // The voucher confirmation page builds nothing itself; its data comes entirely from
            // the view model returned by the locator.
            return ViewModelLocator.VoucherRedeemedViewModel;
        }
    }
}

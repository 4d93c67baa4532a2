/*
 * Supplies the voucher redemption page with its view model by returning the RedeemVoucherViewModel
 * property of the dependency-injection ViewModelLocator.
 */
using Nokia.Media.MusicClient.ViewModels.Settings;

namespace Nokia.Media.MusicClient.Pages.Settings
{
    [CoverageExclude]
    public class RedeemVoucherCore : MusicPageBase<RedeemVoucherViewModel>
    {
        protected override RedeemVoucherViewModel GetViewModel()
        {
            return DependencyInjection.ViewModelLocator.RedeemVoucherViewModel;
        }
    }
}

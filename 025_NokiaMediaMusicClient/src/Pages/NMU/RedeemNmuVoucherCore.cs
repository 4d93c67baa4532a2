/*
 * Gives MusicPageBase its view model, taken from the Settings view models even though the page
 * sits in the NMU namespace: GetViewModel returns ViewModelLocator.RedeemVoucherViewModel.
 */
namespace Nokia.Media.MusicClient.Pages.NMU
{
    using Nokia.Media.MusicClient.DependencyInjection;
    using Nokia.Media.MusicClient.ViewModels.Settings; 

    [CoverageExcludeAttribute]
    public class RedeemNmuVoucherCore : MusicPageBase<RedeemVoucherViewModel>
    {
        protected override RedeemVoucherViewModel GetViewModel()
        {
            return ViewModelLocator.RedeemVoucherViewModel;
        }
    }
}

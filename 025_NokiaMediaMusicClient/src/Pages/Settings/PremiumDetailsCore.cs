/*
 * Supplies the premium details page with its view model by returning the PremiumDetailsViewModel
 * property of the dependency-injection ViewModelLocator, so the page never constructs one itself.
 */
using Nokia.Media.MusicClient.ViewModels.Settings;
using Nokia.Service.Analytics;

namespace Nokia.Media.MusicClient.Pages.Settings
{
    [CoverageExclude]
    public class PremiumDetailsCore : MusicPageBase<PremiumDetailsViewModel>
    {
        protected override PremiumDetailsViewModel GetViewModel()
        {
            return DependencyInjection.ViewModelLocator.PremiumDetailsViewModel;
        }
    }
}

/*
 * Supplies the licences page with its view model by returning the LicencesViewModel property of
 * the dependency-injection ViewModelLocator.
 */
using Nokia.Media.MusicClient.ViewModels.Settings;

namespace Nokia.Media.MusicClient.Pages.Settings
{
    [CoverageExclude]
    public class LicencesCore : MusicPageBase<LicencesViewModel>
    {
        protected override LicencesViewModel GetViewModel()
        {
            return DependencyInjection.ViewModelLocator.LicencesViewModel;
        }
    }
}

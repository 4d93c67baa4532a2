/*
 * Supplies the privacy settings page with its view model by returning the PrivacySettingsViewModel
 * property of the dependency-injection ViewModelLocator.
 */
using Nokia.Media.MusicClient.ViewModels.Settings;

namespace Nokia.Media.MusicClient.Pages.Settings
{
    [CoverageExclude]
    public class PrivacySettingsCore : MusicPageBase<PrivacySettingsViewModel>
    {
        protected override PrivacySettingsViewModel GetViewModel()
        {
            return DependencyInjection.ViewModelLocator.PrivacySettingsViewModel;
        }
    }
}

/*
 * Supplies the auto-refresh settings page with its view model by returning the
 * AutoRefreshSettingsViewModel property of the dependency-injection ViewModelLocator, never
 * constructing one itself.
 */
using Nokia.Media.MusicClient.ViewModels.Settings;

namespace Nokia.Media.MusicClient.Pages.Settings
{
    [CoverageExclude]
    public class AutoRefreshSettingsCore : MusicPageBase<AutoRefreshSettingsViewModel>
    {
        protected override AutoRefreshSettingsViewModel GetViewModel()
        {
            return DependencyInjection.ViewModelLocator.AutoRefreshSettingsViewModel;
        }
    }
}

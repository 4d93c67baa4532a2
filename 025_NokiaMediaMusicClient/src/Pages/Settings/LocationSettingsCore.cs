/*
 * Supplies the location settings page with its view model by returning the
 * LocationSettingsViewModel property of the dependency-injection ViewModelLocator, never
 * constructing one itself.
 */
using Nokia.Media.MusicClient.ViewModels.Settings;

namespace Nokia.Media.MusicClient.Pages.Settings
{
    [CoverageExclude]
    public class LocationSettingsCore : MusicPageBase<LocationSettingsViewModel>
    {
        protected override LocationSettingsViewModel GetViewModel()
        {
            return DependencyInjection.ViewModelLocator.LocationSettingsViewModel;
        }
    }
}

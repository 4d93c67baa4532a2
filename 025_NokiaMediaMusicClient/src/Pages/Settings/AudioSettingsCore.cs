/*
 * Supplies the audio settings page with its view model by returning the AudioSettingsViewModel
 * property of the dependency-injection ViewModelLocator.
 */
using Nokia.Media.MusicClient.ViewModels.Settings;

namespace Nokia.Media.MusicClient.Pages.Settings
{
    [CoverageExclude]
    public class AudioSettingsCore : MusicPageBase<AudioSettingsViewModel>
    {
        protected override AudioSettingsViewModel GetViewModel()
        {
            return DependencyInjection.ViewModelLocator.AudioSettingsViewModel;
        }
    }
}

/*
 * Supplies the favourites settings page with its view model by returning the
 * FavouritesSettingsViewModel property of the dependency-injection ViewModelLocator, never
 * constructing one itself.
 */
using Nokia.Media.MusicClient.ViewModels.Settings;

namespace Nokia.Media.MusicClient.Pages.Settings
{
    [CoverageExclude]
    public class FavouritesSettingsCore : MusicPageBase<FavouritesSettingsViewModel>
    {
        protected override FavouritesSettingsViewModel GetViewModel()
        {
            return DependencyInjection.ViewModelLocator.FavouritesSettingsViewModel;
        }
    }
}

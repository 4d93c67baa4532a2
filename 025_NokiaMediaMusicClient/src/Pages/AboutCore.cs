/*
 * Gives the About page its view model by reading the shared instance from the view model locator.
 */
using Nokia.Media.MusicClient.ViewModels;

namespace Nokia.Media.MusicClient.Pages
{
    [CoverageExclude]
    public class AboutCore : MusicPageBase<AboutViewModel>
    {
        protected override AboutViewModel GetViewModel()
        {
            return DependencyInjection.ViewModelLocator.AboutViewModel;
        }
    }
}

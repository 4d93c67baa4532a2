/*
 * Supplies the radio offline page with its view model by returning the RadioOfflineViewModel
 * property of the dependency-injection ViewModelLocator.
 */
using Nokia.Media.MusicClient.ViewModels.Radio;

namespace Nokia.Media.MusicClient.Pages.Radio
{
    [CoverageExclude]
    public class RadioOfflineCore : MusicPageBase<RadioOfflineViewModel>
    {
        protected override RadioOfflineViewModel GetViewModel()
        {
            return DependencyInjection.ViewModelLocator.RadioOfflineViewModel;
        }
    }
}

/*
 * Supplies the radio drilldown page with its view model by returning the RadioDrilldownViewModel
 * property of the dependency-injection ViewModelLocator.
 */
using Nokia.Media.MusicClient.ViewModels.Radio;

namespace Nokia.Media.MusicClient.Pages.Radio
{
    [CoverageExclude]
    public class RadioDrilldownCore : MusicPageBase<RadioDrilldownViewModel>
    {
        protected override RadioDrilldownViewModel GetViewModel()
        {
            return DependencyInjection.ViewModelLocator.RadioDrilldownViewModel;
        }
    }
}

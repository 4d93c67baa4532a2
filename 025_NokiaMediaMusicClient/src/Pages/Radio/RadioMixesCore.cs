/*
 * Supplies the radio mixes page with its view model by returning the RadioMixesViewModel property
 * of the dependency-injection ViewModelLocator.
 */
using Nokia.Media.MusicClient.ViewModels.Radio;

namespace Nokia.Media.MusicClient.Pages.Radio
{
    [CoverageExclude]
    public class RadioMixesCore : MusicPageBase<RadioMixesViewModel>
    {
        protected override RadioMixesViewModel GetViewModel()
        {
            return Nokia.Media.MusicClient.DependencyInjection.ViewModelLocator.RadioMixesViewModel;
        }
    }
}

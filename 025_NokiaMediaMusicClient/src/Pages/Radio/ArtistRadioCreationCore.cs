/*
 * Gives the artist radio creation page its view model by reading the shared instance from the
 * locator.
 */
using Nokia.Media.MusicClient.ViewModels.Radio;

namespace Nokia.Media.MusicClient.Pages.Radio
{
    [CoverageExclude]
    public class ArtistRadioCreationCore : MusicPageBase<ArtistRadioViewModel>
    {
        protected override ArtistRadioViewModel GetViewModel()
        {
            return DependencyInjection.ViewModelLocator.ArtistRadioViewModel;
        }
    }
}

using Nokia.Media.MusicClient.DependencyInjection;
using Nokia.Media.MusicClient.ViewModels.FTU;

namespace Nokia.Media.MusicClient.Pages.FTU
{
    /// <summary>
    /// Non-generic base of the page where the user picks up to three favourite artists for a first mix.
    /// </summary>
    [CoverageExclude]
    public class SelectArtistsFTUCore : MusicPageBase<SelectArtistsFtuViewModel>
    {
        protected override SelectArtistsFtuViewModel GetViewModel()
        {
            return ViewModelLocator.SelectArtistsFtuViewModel;
        }
    }
}

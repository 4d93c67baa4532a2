using Nokia.Media.MusicClient.DependencyInjection;
using Nokia.Media.MusicClient.ViewModels.FTU;

namespace Nokia.Media.MusicClient.Pages.FTU
{
    /// <summary>
    /// Non-generic base of the first-time use page offering mixes to start with.
    /// </summary>
    [CoverageExclude]
    public class FTUSelectMixCore : MusicPageBase<FirstTimeUseMixesViewModel>
    {
        protected override FirstTimeUseMixesViewModel GetViewModel()
        {
            return ViewModelLocator.FirstTimeUseMixesViewModel;
        }
    }
}

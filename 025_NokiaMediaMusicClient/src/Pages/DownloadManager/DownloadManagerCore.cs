/*
 * Gives the download manager page its view model by reading the shared instance from the view
 * model locator.
 */
using Nokia.Media.MusicClient.ViewModels.DownloadManager;

namespace Nokia.Media.MusicClient.Pages.DownloadManager
{
    [CoverageExclude]
    public class DownloadManagerCore : MusicPageBase<DownloadManagerViewModel>
    {
        protected override DownloadManagerViewModel GetViewModel()
        {
            return DependencyInjection.ViewModelLocator.DownloadManagerViewModel;
        }
    }
}

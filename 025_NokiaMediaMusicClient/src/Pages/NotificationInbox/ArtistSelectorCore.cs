using Nokia.Media.MusicClient.DependencyInjection;
using Nokia.Media.MusicClient.ViewModels.Inbox;

namespace Nokia.Media.MusicClient.Pages.NotificationInbox
{
    /// <summary>
    /// Non-generic base of the page that finds an artist to add as a favourite.
    /// </summary>
    [CoverageExclude]
    public class ArtistSelectorCore : MusicPageBase<ArtistSelectorViewModel>
    {
        protected override ArtistSelectorViewModel GetViewModel()
        {
            return ViewModelLocator.ArtistSelectorViewModel;
        }
    }
}

/*
 * Gives the live tile notification page its view model by reading the shared instance from the
 * view model locator.
 */
using Nokia.Media.MusicClient.ViewModels.Notifications;

namespace Nokia.Media.MusicClient.Pages.Notifications
{
    [CoverageExclude]
    public class LiveTileNotificationCore : MusicPageBase<LiveTileNotificationViewModel>
    {
        protected override LiveTileNotificationViewModel GetViewModel()
        {
            return DependencyInjection.ViewModelLocator.LiveTileNotificationViewModel;
        }
    }
}

using Nokia.Media.MusicClient.DependencyInjection;
using Nokia.Media.MusicClient.ViewModels.Inbox;

namespace Nokia.Media.MusicClient.Pages.NotificationInbox
{
    /// <summary>
    /// Non-generic base of the notification inbox: the service's messages and the user's favourite artists.
    /// </summary>
    [CoverageExclude]
    public class InboxCore : MusicPageBase<InboxViewModel>
    {
        protected override InboxViewModel GetViewModel()
        {
            return ViewModelLocator.InboxViewModel;
        }
    }
}

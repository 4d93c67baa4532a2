/*
 * The app's root navigation frame: navigated and navigating events, plus removing a back-stack
 * journal entry.
 */
using System.Windows.Navigation;

namespace Nokia.DeviceHub.Models
{
    public interface IRootFrame
    {
        event DHNavigatedEventHandler Navigated;
        event NavigatingCancelEventHandler Navigating;

        IJournalEntry RemoveBackEntry();
    }
}

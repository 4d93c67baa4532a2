/*
 * Contract for page navigation: going back, navigating by URI or string, removing back entries and
 * checking the previous page.
 */
using System;
using System.Windows.Navigation;

namespace Nokia.DeviceHub.Wrappers
{
    public interface INavigationService
    {
        bool CanGoBack { get;}
        void GoBack();
        bool Navigate(Uri source);
        bool Navigate(string source);
        JournalEntry RemoveBackEntry();
        bool IsPreviousPage(string pageUri);
    }
}

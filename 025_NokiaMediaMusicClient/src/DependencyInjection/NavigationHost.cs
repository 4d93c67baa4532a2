/*
 * Hands navigation code the application's root frame through INavigationHost.
 */
using System.Windows;
using Microsoft.Phone.Controls;
using Nokia.Utilities.Phone.Navigation;

namespace Nokia.Media.MusicClient.DependencyInjection
{
    public class NavigationHost : INavigationHost
    {
        public PhoneApplicationFrame RootFrame
        {
            // Read fresh on each get; the cast throws unless Application.Current is an App.
            get { return ((App)Application.Current).RootFrame; }
        }
    }
}

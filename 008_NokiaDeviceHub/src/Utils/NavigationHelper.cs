using System;
using System.Linq;

namespace Nokia.DeviceHub.Utils
{
    /// <summary>
    /// Navigation of the app's root frame for code that has no page at hand.
    /// </summary>
    public static class NavigationHelper
    {
        public static void NavigateTo(string page)
        {
            App.RootFrame.Navigate(new Uri(page, UriKind.Relative));
        }

        public static void NavigateBack()
        {
            if (App.RootFrame.CanGoBack)
            {
                App.RootFrame.GoBack();
            }
        }

        public static void RemoveBackEntry()
        {
            if (App.RootFrame.CanGoBack)
            {
                App.RootFrame.RemoveBackEntry();
            }
        }

        public static void ClearBackStack()
        {
            while (App.RootFrame.CanGoBack)
            {
                App.RootFrame.RemoveBackEntry();
            }
        }

        /// <summary>
        /// True when the page just below the current one in the back stack is the given page.
        /// </summary>
        public static bool IsPreviousPage(string page)
        {
            var previous = App.RootFrame.BackStack.FirstOrDefault();
            return previous != null && previous.Source.OriginalString.Contains(page);
        }
    }
}

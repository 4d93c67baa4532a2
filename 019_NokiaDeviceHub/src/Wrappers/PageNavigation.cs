/*
 * Adapts a phone application frame to INavigationService. Every member tolerates a null frame:
 * CanGoBack and Navigate return false, GoBack does nothing and RemoveBackEntry returns null.
 */
using Microsoft.Phone.Controls;
using System;
using System.Linq;
using System.Windows.Navigation;

namespace Nokia.DeviceHub.Wrappers
{
    public class PageNavigation : INavigationService
    {
        readonly PhoneApplicationFrame frame;

        public PageNavigation(PhoneApplicationFrame theFrame)
        {
            frame = theFrame;
        }

        public bool CanGoBack
        {
            get
            {
                if (frame == null)
                    return false;

                return frame.CanGoBack;
            }
        }

        public void GoBack()
        {
            if (frame != null)
                frame.GoBack();
        }

        /// <summary>
        /// The string is always treated as a relative URI.
        /// </summary>
        public bool Navigate(string source)
        {
            return Navigate(new Uri(source, UriKind.Relative));
        }

        public bool Navigate(Uri source)
        {
            return frame != null && frame.Navigate(source);
        }

        public JournalEntry RemoveBackEntry()
        {
            if (frame == null)
                return null;
            return frame.RemoveBackEntry();
        }

        /// <summary>
        /// Checks only the most recent back-stack entry, using a substring match on its source URI.
        /// Any exception gives false, and so does an empty back stack or a missing frame.
        /// </summary>
        public bool IsPreviousPage(string pageUri)
        {
            try
            {
                if (frame != null && frame.CanGoBack)
                {
                    return frame.BackStack.First().Source.OriginalString.Contains(pageUri);
                }
            }
            catch { }
            return false;
        }
    }
}

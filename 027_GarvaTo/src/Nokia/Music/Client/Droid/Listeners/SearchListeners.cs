/*
 * Search UI callbacks. SearchListener reports the closing of the search action view to navigation
 * analytics, and SoftKeyboardListener consumes query text events without acting on them.
 */
using Android.OS;
using Android.Runtime;
using Android.Support.V4.View;
using Android.Support.V7.Widget;
using Android.Views;
using Nokia.Music.Features.Analytics.Collectors;
using Nokia.Music.Features.UserHistory.Schema;
using NavigationPage = Nokia.Music.Features.UserHistory.Schema.NavigationPage;

namespace Nokia.Music.Client.Droid.Listeners
{
    public class SearchListener : Java.Lang.Object, MenuItemCompat.IOnActionExpandListener
    {
        private readonly INavigationAnalyticsCollector _navigationAnalytics;

        public SearchListener(INavigationAnalyticsCollector analyticsCollector)
        {
            _navigationAnalytics = analyticsCollector;
        }

        public bool OnMenuItemActionCollapse(IMenuItem item)
        {
            // Collapsing records the search-close control and then the Mix page; returning true
            // lets the collapse go ahead.
            _navigationAnalytics.RegisterControl(NavigationControl.SearchClose);

            _navigationAnalytics.RegisterPage(NavigationPage.Mix);

            return true;
        }

        public bool OnMenuItemActionExpand(IMenuItem item)
        {
                return true;
        }
    }

    public class SoftKeyboardListener : Java.Lang.Object, SearchView.IOnQueryTextListener
    {
        /// <summary>
        /// Returning true marks the event as handled, so SearchView skips its default handling,
        /// such as showing suggestions on change or launching a search on submit.
        /// </summary>
        public bool OnQueryTextChange(string newText)
        {
            return true;
        }

        public bool OnQueryTextSubmit(string query)
        {
            return true;
        }
    }
}

using Android.Support.V4.View;
using Android.Views;
using GarvaTo.Features.Analytics.Collectors;
using GarvaTo.Features.UserHistory.Schema;
using NavigationPage = GarvaTo.Features.UserHistory.Schema.NavigationPage;

namespace GarvaTo.Droid.Listeners
{
    /// <summary>
    /// Records the search field being closed (the user is back on the mixes page).
    /// </summary>
    public class SearchListener : Java.Lang.Object, MenuItemCompat.IOnActionExpandListener
    {
        private readonly INavigationAnalyticsCollector _navigationAnalytics;

        public SearchListener(INavigationAnalyticsCollector analyticsCollector)
        {
            _navigationAnalytics = analyticsCollector;
        }

        public bool OnMenuItemActionCollapse(IMenuItem item)
        {
            _navigationAnalytics.RegisterControl(NavigationControl.Searchbox);
            _navigationAnalytics.RegisterPage(NavigationPage.Mixesmain);
            return true;
        }

        public bool OnMenuItemActionExpand(IMenuItem item)
        {
            return true;
        }
    }
}

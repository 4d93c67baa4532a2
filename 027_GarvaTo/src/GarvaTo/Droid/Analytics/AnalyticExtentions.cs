/*
 * Extension methods that make a tap on a list, grid, autocomplete list, plain view or compound
 * button report a navigation control to the analytics collector. Item-click widgets hook ItemClick
 * and the rest hook Click; every call adds another handler, so registering the same view twice
 * reports each tap twice.
 */
using Android.Views;
using Android.Widget;
using GarvaTo.Features.Analytics.Collectors;
using GarvaTo.Features.UserHistory.Schema;
using Cirrious.CrossCore;

namespace GarvaTo.Droid.Analytics
{
    public static class AnalyticExtentions
    {
        public static void RegisterNavigationControl(this ListView view, NavigationControl control, bool isEndPoint = true)
        {
            view.ItemClick += ((sender, args) => RegisterControl(control, isEndPoint));
        }

        public static void RegisterNavigationControl(this GridView view, NavigationControl control, bool isEndPoint = true)
        {
            view.ItemClick += ((sender, args) => RegisterControl(control, isEndPoint));
        }

        public static void RegisterNavigationControl(this View view, NavigationControl control, bool isEndPoint = true)
        {
            view.Click += ((sender, args) => RegisterControl(control, isEndPoint));
        }

        public static void RegisterNavigationControl(this CompoundButton view, NavigationControl control, bool isEndPoint = true)
        {
            view.Click += ((sender, args) => RegisterControl(control, isEndPoint));
        }

        public static void RegisterNavigationControl(this AutoCompleteTextView view, NavigationControl control, bool isEndPoint = true)
        {
            view.ItemClick += (sender, args) => RegisterControl(control, isEndPoint);
        }

        private static void RegisterControl(NavigationControl control, bool isEndPoint)
        {
            // The collector is resolved on every tap, not at registration, so it only has to be
            // available by the time the user taps.
            var analyticsCollector = Mvx.Resolve<INavigationAnalyticsCollector>();
            if (analyticsCollector != null)
            {
                analyticsCollector.RegisterControl(control);
                // With the default isEndPoint of true, every tap also calls RegisterEndPoint after
                // the control is recorded.
                if (isEndPoint)
                {
                    analyticsCollector.RegisterEndPoint();
                }
            }
        }
    }
}

/*
 * Adds navigation analytics to Android widgets. Each RegisterNavigationControl overload attaches a
 * handler to the widget's ItemClick event (ListView, GridView, AutoCompleteTextView) or Click
 * event (View, CompoundButton), and that handler passes the given NavigationControl to
 * RegisterControl. RegisterControl resolves INavigationAnalyticsCollector from the MvvmCross
 * container on each click rather than at registration. It skips the click if the result is null.
 * Otherwise it records the control and, when isEndPoint is true (the default), also records an end
 * point. Handlers are only added, never removed, so calling an overload twice on one widget
 * records each click twice.
 */
using Android.Widget;
using Android.Views;
using Cirrious.CrossCore;
using Nokia.Music.Features.Analytics.Collectors;
using Nokia.Music.Features.UserHistory.Schema;

namespace Nokia.Music.Client.Droid.Analytics
{
    public static class AnalyticExtentions
    {
        public static void RegisterNavigationControl(this ListView view, NavigationControl control, bool isEndPoint = true)
        {
            view.ItemClick += (sender, args) => RegisterControl(control, isEndPoint);
        }

        public static void RegisterNavigationControl(this GridView view, NavigationControl control, bool isEndPoint = true)
        {
            view.ItemClick += (sender, args) => RegisterControl(control, isEndPoint);
        }

        public static void RegisterNavigationControl(this View view, NavigationControl control, bool isEndPoint = true)
        {
            view.Click += (sender, args) => RegisterControl(control, isEndPoint);
        }

        public static void RegisterNavigationControl(this CompoundButton view, NavigationControl control, bool isEndPoint = true)
        {
            view.Click += (sender, args) => RegisterControl(control, isEndPoint);
        }

        public static void RegisterNavigationControl(this AutoCompleteTextView view, NavigationControl control, bool isEndPoint = true)
        {
            view.ItemClick += (sender, args) => RegisterControl(control, isEndPoint);
        }

        private static void RegisterControl(NavigationControl control, bool isEndPoint)
        {
            var analytics = Mvx.Resolve<INavigationAnalyticsCollector>();
            if (analytics != null)
            {
                analytics.RegisterControl(control);

                if (isEndPoint)
                {
                    analytics.RegisterEndPoint();
                }
            }
        }
    }
}

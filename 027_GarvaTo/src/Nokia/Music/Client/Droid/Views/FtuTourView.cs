/*
 * Hosts the first-run tour as an Activity: a ViewPager of tour fragments with a circle indicator
 * below it. Each page shown is reported to navigation analytics as a sub-page of the tour view.
 * The Next and Skip buttons record different analytics controls but run the same continue command
 * on the view model.
 */
namespace Nokia.Music.Client.Droid.Views
{
    using Android.App;
    using Android.OS;
    using Android.Support.V4.View;
    using Android.Views;
    using Nokia.Music.Client.Droid.ClientSpecific;
    using Nokia.Music.Client.Droid.UIControls;
    using Nokia.Music.Features.Utilities.Logging;
    using Nokia.Music.ViewModels.FTU;
    using CrossCore = Cirrious.CrossCore;
    using Features;using Features.Analytics.Collectors;
using Features.UserHistory.Schema;

    [Activity]
    public class FtuTourView : ViewBase, View.IOnClickListener, ViewPager.IOnPageChangeListener
    {
        private ViewPager _viewPager;
        private CirclePageIndicator _circlePageIndicator;
        private INavigationAnalyticsCollector _navAnalyricsCollector;

        /// <summary>
        /// Resolved on first use and cached for the life of the activity.
        /// </summary>
        private INavigationAnalyticsCollector NavigationAnalyticsCollector
        {
            get
            {
                if (_navAnalyricsCollector == null)
                {
                    _navAnalyricsCollector = CrossCore.Mvx.Resolve<INavigationAnalyticsCollector>();
                }

                return _navAnalyricsCollector;
            }
        }

        protected FtuTourViewModel FtuTourViewModel
        {
            // The cast throws if DataContext is not a FtuTourViewModel.
            get { return (FtuTourViewModel)DataContext; }
        }

        /// <summary>
        /// Both buttons continue the same way; only the analytics control recorded differs. Clicks
        /// from any other view id are ignored.
        /// </summary>
        public void OnClick(View view)
        {
            if (view.Id == Resource.Id.NextControlButton)
            {
                var analytics = CrossCore.Mvx.Resolve<INavigationAnalyticsCollector>();
                analytics.RegisterControl(NavigationControl.TourNextControlButton);

                // ExecuteAsync is not awaited, so OnClick returns before the command finishes.
                FtuTourViewModel.ContinueCommand.ExecuteAsync();
            }
            else if (view.Id == Resource.Id.SkipControlButton)
            {
                var analytics = CrossCore.Mvx.Resolve<INavigationAnalyticsCollector>();
                analytics.RegisterControl(NavigationControl.TourSkipControlButton);

                FtuTourViewModel.ContinueCommand.ExecuteAsync();
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.FtuTourView);

            // The first page is recorded up front, matching case 0 of OnPageSelected.
            this.NavigationAnalyticsCollector.RegisterSubpageNavigation(NavigationPage.FtuTourView, NavigationSubPage.FtuTourDream);
            _viewPager = FindViewById<ViewPager>(Resource.Id.FtuTourPager);
            _viewPager.SetPageTransformer(true, new ParallaxPageTransformer(SupportFragmentManager));
            _circlePageIndicator = FindViewById<CirclePageIndicator>(Resource.Id.FtuTourIndicator);
            // Page-change callbacks are registered with the indicator, not directly with the
            // pager.
            _circlePageIndicator.SetOnPageChangeListener(this);
            // The adapter is assigned before the pager is handed to the indicator on the next
            // line.
            _viewPager.Adapter = new FtuTourFragmentAdapter(SupportFragmentManager, this);
            _circlePageIndicator.SetViewPager(_viewPager);
        }

        /// <summary>
        /// Left empty; only page selection is tracked, but the listener interface requires this
        /// method.
        /// </summary>
        public void OnPageScrollStateChanged(int state)
        {
        }

        public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
        {
        }

        public void OnPageSelected(int position)
        {
            Logger.Debug(this, "****Position: " + position);
            // Only positions 0 to 2 map to tour sub-pages; for example, position 1 records
            // FtuTourDiscover. Any other position is logged but not recorded in analytics.
            switch (position)
            {
                case 0:
                    this.NavigationAnalyticsCollector.RegisterSubpageNavigation(NavigationPage.FtuTourView, NavigationSubPage.FtuTourDream);
                    break;

                case 1:
                    this.NavigationAnalyticsCollector.RegisterSubpageNavigation(NavigationPage.FtuTourView, NavigationSubPage.FtuTourDiscover);
                    break;

                case 2:
                    this.NavigationAnalyticsCollector.RegisterSubpageNavigation(NavigationPage.FtuTourView, NavigationSubPage.FtuTourFollow);
                    break;
            }
        }
    }
}

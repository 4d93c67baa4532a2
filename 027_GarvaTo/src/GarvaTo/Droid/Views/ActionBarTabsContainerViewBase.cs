/*
 * Base activity that hosts a set of tab fragments in a CustomViewPager with a
 * SlidingPageIndicator. Subclasses supply the layout ids and the tab list through GetTabs.
 * OnCreate builds the ViewPageAdapter, attaches it to the pager and hooks up the indicator, which
 * forwards the pager's page events back to this class. On each page selection the shown tab
 * registers a navigation event. ShowFragment switches to the tab for a given view model type after
 * a short delay.
 */
namespace GarvaTo.Droid.Views
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Adapters;
    using Android.App;
    using Android.Content.Res;
    using Android.Content;
    using Android.OS;
    using Android.Support.V4.View;
    using Android.Views.InputMethods;
    using ClientSpecific;
    using Fragments;
    using UIControls;
    using ActionBar = Android.Support.V7.App.AppCompatActivity;
    using Fragment = Android.Support.V4.App.Fragment;
    using View = Android.Views.View;
    using ViewModels;

    // We do not implement IOnTabSelectedListener because, at the moment at least,
    // implementing this ActionBar related interface ties us into a fixed number of tabs.
    internal abstract class ActionBarTabsContainerViewBase: ViewBase, ViewPager.IOnPageChangeListener
    {
        private readonly int _layoutResourceId;
        private readonly int _viewPagerResourceId;
        private readonly int _indicatorResourceId;
        private readonly int _tabLayoutResourceId;

        /// <summary>
        /// Created on the thread that runs the constructor, so ShowFragment's delayed page switch
        /// runs on that thread's looper.
        /// </summary>
        private readonly Handler _handler;

        private ViewPageAdapter _adapter;
        private CustomViewPager _viewPager;

        private IList<TabInfo> _tabs;

        private SlidingPageIndicator _pageIndicator;

        protected ActionBarTabsContainerViewBase(int layoutResourceId, int viewPagerResourceId, int indicatorResourceId, int tabLayoutResourceId)
        {
            _layoutResourceId = layoutResourceId;
            _indicatorResourceId = indicatorResourceId;
            _viewPagerResourceId = viewPagerResourceId;
            _tabLayoutResourceId = tabLayoutResourceId;

            _handler = new Handler();
        }

        /// <summary>
        /// Null until OnCreate has set both the tab list and the pager; after that it is indexed by
        /// the pager's current page.
        /// </summary>
        protected TabInfo CurrentTab
        {
            get
            {
                if (this._tabs != null && _viewPager != null)
                {
                    return this._tabs[this._viewPager.CurrentItem];
                }

                return null;
            }
        }

        /// <summary>
        /// Null before OnCreate; after that the adapter returns the tab view for the pager's
        /// current page.
        /// </summary>
        protected TabViewBase CurrentTabView
        {
            get
            {
                if (_adapter != null)
                {
                    return _adapter.GetTabView(this._viewPager.CurrentItem);
                }

                return null;
            }
        }

        protected abstract IList<TabInfo> GetTabs();

        // implement ViewPage.IOnPageChangeListener
        public void OnPageScrollStateChanged(int state)
        {
        }

        public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
        {
        }

        /// <summary>
        /// Reached through the indicator's forwarding rather than a direct pager registration. It
        /// reads the pager's current item instead of position, and skips a null tab view.
        /// </summary>
        public void OnPageSelected(int position)
        {
            TabViewBase currentFragment = _adapter.GetTabView(_viewPager.CurrentItem);

            if (currentFragment != null)
            {
                currentFragment.RegisterTabNavigationEvent();
            }
        }

        /// <summary>
        /// Picks the first tab whose view model request has the given type, and does nothing if
        /// none matches. For example, with tabs for types A, B and C, asking for C smooth-scrolls
        /// to page 2 after 200 ms.
        /// </summary>
        public void ShowFragment(Type viewModelType)
        {
            IList<TabInfo> tabs = _adapter.Tabs;
            TabInfo destinationTab = tabs.FirstOrDefault(item => item.ViewModelRequest.ViewModelType == viewModelType);

            if (destinationTab != null)
            {
                // Delay showing the fragment until the activity returns (e.g.from the player being closed )
                this._handler.PostDelayed(() => this._viewPager.SetCurrentItem(tabs.IndexOf(destinationTab), true), 200);             
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(this._layoutResourceId);

            _viewPager = FindViewById<CustomViewPager>(this._viewPagerResourceId);

            // A layout without the pager fails here with a NotFoundException.
            if (_viewPager == null)
            {
                throw new Resources.NotFoundException("View pager is null");
            }

            _tabs = GetTabs();

            _adapter = new ViewPageAdapter(this, SupportFragmentManager, _tabs);

            _viewPager.Adapter = _adapter;
            _viewPager.SetPageTransformer(true, new ZoomOutPageTransformer());

            // Set the offscreen page limit so that we don't need to refetch data when the user swipes to the adjacent screens.
            _viewPager.OffscreenPageLimit = this._tabs.Count;

            // The indicator needs its tab layout before SetViewPager, because attaching the pager
            // inflates one tab per page from that layout. It starts with page 0 selected and
            // forwards page events to this activity.
            _pageIndicator = FindViewById<SlidingPageIndicator>(this._indicatorResourceId);
            _pageIndicator.SetTabLayout(this._tabLayoutResourceId);
            _pageIndicator.SetViewPager(_viewPager, 0);
            _pageIndicator.SetOnPageChangeListener(this);
        }

        protected void HideKeyboard()
        {
            // Does nothing when the fragment manager's list is null, or when no focused view with
            // a window token exists.
            if (SupportFragmentManager.Fragments != null)
            {
                // Need to use CurrentFocus rather than Fragment.View
                // Fragment.View.WindowToken doesn't actually exist in Android.OS.Binder
                View view = this.CurrentFocus;

                if (view != null && view.WindowToken != null)
                {
                    view.PostDelayed(() =>
                    {
                        InputMethodManager imm = (InputMethodManager)GetSystemService(InputMethodService);
                        imm.HideSoftInputFromWindow(view.WindowToken, 0);
                    },
                    200); // some delay is needed before we can hide the keyboard;
                }
            }
        }
    }

}

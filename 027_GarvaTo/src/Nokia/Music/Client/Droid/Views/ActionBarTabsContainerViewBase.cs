/*
 * Base activity that shows a set of tabs in a swipeable pager with a sliding indicator, and tells
 * its view model which page is showing. OnCreate must run in order: it casts the view model, sets
 * the layout, finds the pager, gets the tabs from the subclass through GetTabs, then wires the
 * adapter and indicator. Only after that does it handle the launching intent. Intents, whether
 * first or later through OnNewIntent, go to OnIntent, which can name a view model type for
 * ShowFragment to jump to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Support.V4.View;
using Android.Views.InputMethods;
using Nokia.Music.Client.Droid.Adapters;
using Nokia.Music.Client.Droid.ClientSpecific;
using Nokia.Music.Client.Droid.UIControls;
using Nokia.Music.Client.Droid.Views.Fragments;
using Nokia.Music.Droid.Backgroundaudio.Extensions;
using Nokia.Music.ViewModels;

namespace Nokia.Music.Client.Droid.Views
{
    internal abstract class ActionBarTabsContainerViewBase : ViewBase, IFragmentNavigation, ViewPager.IOnPageChangeListener
    {
        /// <summary>
        /// Layout ids come from the subclass constructor; if the pager id does not resolve in the
        /// layout, OnCreate throws.
        /// </summary>
        private readonly int _layoutResourceId;
        private readonly int _viewPagerResourceId;
        private readonly int _indicatorResourceId;
        private readonly int _tabLayoutResourceId;
        /// <summary>
        /// The handler is created when the activity is constructed, so it posts to that thread's
        /// looper; ShowFragment uses it to delay page switches.
        /// </summary>
        private readonly Handler _handler;
        private ViewPageAdapter _adapter;
        private BaseViewModel _viewModel;
        private CustomViewPager _viewPager;
        /// <summary>
        /// The same list is handed to the adapter, and OnPageSelected reads it back through the
        /// adapter's Tabs.
        /// </summary>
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

        protected abstract IList<TabInfo> GetTabs();

        /// <summary>
        /// Null until OnCreate has set both the tab list and the pager; after that it indexes the
        /// tab list with the pager's current item.
        /// </summary>
        protected TabInfo CurrentTab
        {
            get
            {
                if (_tabs != null && _viewPager != null)
                {
                    return _tabs[_viewPager.CurrentItem];
                }

                return null;
            }
        }

        /// <summary>
        /// Empty members required by the listener interface; scroll state and scroll progress are
        /// ignored.
        /// </summary>
        public void OnPageScrollStateChanged(int state)
        {
        }

        public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
        {
        }

        /// <summary>
        /// The position indexes the adapter's tab list, so selecting the third page gives position
        /// 2, and tabs[2].NavigationPage goes to the view model.
        /// </summary>
        public void OnPageSelected(int position)
        {
            var tabs = _adapter.Tabs;
            _viewModel.OnNavigationPageChanged(tabs[position].NavigationPage);
        }

        /// <summary>
        /// Takes the first tab whose request has exactly the given view model type. With no match,
        /// the current page stays. A match is switched to with smooth scrolling, 200 ms later on
        /// the handler.
        /// </summary>
        public void ShowFragment(Type viewModelType)
        {
            var tabs = _adapter.Tabs;
            var destinationTab = tabs.FirstOrDefault(item => item.ViewModelRequest.ViewModelType == viewModelType);
            if (destinationTab != null)
            {
                _handler.PostDelayed(() => _viewPager.SetCurrentItem(tabs.IndexOf(destinationTab), true), 200);
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            _viewModel = (BaseViewModel)this.ViewModel;
            SetContentView(_layoutResourceId);

            _viewPager = FindViewById<CustomViewPager>(_viewPagerResourceId);
            if (_viewPager == null)
            {
                throw new global::Android.Content.Res.Resources.NotFoundException("View pager is null");
            }

            _tabs = GetTabs();
            _adapter = new ViewPageAdapter(this, this.SupportFragmentManager, _tabs);
            _viewPager.Adapter = _adapter;
            _viewPager.SetPageTransformer(true, new ZoomOutPageTransformer());
            // The limit equals the tab count, so with 4 tabs the pager keeps up to 4 pages on each
            // side and every tab page stays alive.
            _viewPager.OffscreenPageLimit = _tabs.Count;
            // Asks the pager's ancestor views not to intercept its touch events.
            _viewPager.RequestDisallowInterceptTouchEvent(true);

            _pageIndicator = FindViewById<SlidingPageIndicator>(_indicatorResourceId);
            _pageIndicator.SetTabLayout(_tabLayoutResourceId);
            // The indicator is bound to the pager starting at page 0. Page-change callbacks are
            // registered on the indicator, not directly on the pager.
            _pageIndicator.SetViewPager(_viewPager, 0);
            _pageIndicator.SetOnPageChangeListener(this);

            // The launching intent is handled last because ShowFragment needs the adapter and
            // pager that were set up above.
            OnIntent(this.Intent);
        }

        /// <summary>
        /// Later intents delivered to this running activity take the same route as the first one.
        /// </summary>
        protected override void OnNewIntent(Intent intent)
        {
            OnIntent(intent);
        }

        /// <summary>
        /// Acts only when the fragment list is non-null and a focused view is attached to a window;
        /// the keyboard is hidden 200 ms later on that view's queue, using the captured view's
        /// window token.
        /// </summary>
        protected void HideKeyboard()
        {
            if (this.SupportFragmentManager.Fragments != null)
            {
                var view = this.CurrentFocus;
                if (view != null && view.WindowToken != null)
                {
                    view.PostDelayed(() =>
                    {
                        var inputMethodManager = (InputMethodManager)GetSystemService(Context.InputMethodService);
                        inputMethodManager.HideSoftInputFromWindow(view.WindowToken, HideSoftInputFlags.None);
                    }, 200);
                }
            }
        }

        /// <summary>
        /// The extra string is treated as a type name and resolved with Type.GetType; a missing or
        /// empty extra does nothing.
        /// </summary>
        private void OnIntent(Intent intent)
        {
            var fragmentInfo = intent.GetExtraFragmentInfo();
            if (!string.IsNullOrEmpty(fragmentInfo))
            {
                ShowFragment(Type.GetType(fragmentInfo));
            }
        }
    }
}

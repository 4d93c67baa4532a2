/*
 * Fragment that hosts the library tabs in a CustomViewPager under a TabPageIndicator header.
 * OnCreateView builds the tab list, the adapter and the indicator, and registers itself as the
 * page listener. OnPageSelected reports tab changes to the view models. CheckTabAvailability shows
 * or hides the header and picks a page based on IsOnDemandEnabled, on creation and again on each
 * resume. IsOnDemandEnabled returns false, so the header is hidden and the offline tab has no sub
 * page.
 */
using Android.OS;
using Android.Support.V4.View;
using Android.Views;
using Cirrious.MvvmCross.ViewModels;
using GarvaTo.Droid.Adapters;
using GarvaTo.Droid.UIControls;
using GarvaTo.Features.UserHistory.Schema;
using GarvaTo.ViewModels.Library;
using GarvaTo.ViewModels.Radio;
using System.Collections.Generic;


namespace GarvaTo.Droid.Views.Fragments.MainContainer
{
    public class LibraryContainerView : FragmentBase, ViewPager.IOnPageChangeListener
    {
        private readonly Handler _handler;

        private ViewPageAdapter _adapter;
        private TabPageIndicator _pageIndicator;
        private CustomViewPager _viewPager;
        private View _tabsHeader;

        public LibraryContainerView() : base(Resource.Layout.LibraryContainerView)
        {
            _handler = new Handler();
        }

        private LibraryContainerViewModel LibraryContainerViewModel
        {
            get { return this.ViewModel as LibraryContainerViewModel; }
        }

        protected TabInfo CurrentTab
        {
            get
            {
                // Null until OnCreateView has set both pager and adapter; after that, the tab at
                // the pager's current index.
                return (_viewPager == null || _adapter == null) ? null : _adapter.Tabs[_viewPager.CurrentItem];

            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            _viewPager = view.FindViewById<CustomViewPager>(Resource.Id.viewpager);
            var tabs = GetTabs();
            _adapter = new ViewPageAdapter(this.Activity, ChildFragmentManager, tabs);
            _viewPager.Adapter = _adapter;
            // Keeps up to three pages on each side of the current one alive.
            _viewPager.OffscreenPageLimit = 3;
            _pageIndicator = view.FindViewById<TabPageIndicator>(Resource.Id.indicator);
            _pageIndicator.SetViewPager(_viewPager);
            // Page changes reach OnPageSelected through the indicator; OnDestroy removes this
            // listener.
            _pageIndicator.SetOnPageChangeListener(this);
            _tabsHeader = view.FindViewById(Resource.Id.TabLayout);
            // With isLoad true, the header visibility and page are applied whatever the current
            // state.
            CheckTabAvailability(isLoad: true);
            return view;
        }

        public override void OnDestroy()
        {
            _pageIndicator.SetOnPageChangeListener(null);
            base.OnDestroy();
        }
        #region Pager implmentation
        public void OnPageScrollStateChanged(int state)
        {
        }

        public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
        {
        }

        public void OnPageSelected(int position)
        {
            if (BaseViewModel != null && CurrentTab != null)
            {
                // Only tabs with a NavigationSubPage record the default tab and notify;
                // NavigationPage.Value assumes NavigationPage is set whenever the sub page is.
                if (CurrentTab.NavigationSubPage != null)
                {
                    LibraryContainerViewModel.DefaultTab = CurrentTab.ViewType;
                    BaseViewModel.OnNavigationSubPageChanged(CurrentTab.NavigationPage.Value, CurrentTab.NavigationSubPage.Value);
                }
            }
        }
        #endregion


        public override void OnResume()
        {
            // Runs before base.OnResume. Without isLoad it acts only when header visibility
            // disagrees with IsOnDemandEnabled, so an unchanged state keeps the user's page.
            CheckTabAvailability();
            base.OnResume();
            SetDefaultTab();
        }

        private void SetDefaultTab()
        {
        }

        protected IList<TabInfo> GetTabs()
        {
            // With IsOnDemandEnabled false the offline tab gets LibraryOffline and a null sub
            // page, so OnPageSelected does nothing for it.
            var tabs = new List<TabInfo>();

            tabs.Add(new TabInfo()
            {
                ViewType = typeof(OfflineRadioView),
                Title = Strings.Translation.C_OfflineMixesTab,
                ViewModelRequest = Cirrious.MvvmCross.ViewModels.MvxViewModelRequest.GetDefaultRequest(typeof(OfflineRadioViewModel)),
                NavigationPage = IsOnDemandEnabled ? NavigationPage.SignInLibraryOffline : NavigationPage.LibraryOffline,
                NavigationSubPage = IsOnDemandEnabled ? (NavigationSubPage?)NavigationSubPage.OfflineRadio : null
            });

            return tabs;
        }

        private void CheckTabAvailability(bool isLoad = false)
        {
            if (IsOnDemandEnabled)
            {
                // Acts only when the header is hidden, so a visible header keeps its page.
                if (isLoad || _tabsHeader.Visibility == ViewStates.Gone)
                {
                    _tabsHeader.Visibility = ViewStates.Visible;
                    _viewPager.SetCurrentItem(0, smoothScroll: false);
                }
            }
            if (!(IsOnDemandEnabled))
            {
                // Acts only when the header is visible, so repeated resumes with the header
                // already hidden leave the page alone.
                if (isLoad || _tabsHeader.Visibility == ViewStates.Visible)
                {
                    _tabsHeader.Visibility = ViewStates.Gone;
                    _viewPager.SetCurrentItem(1, smoothScroll: false);
                }
            }

        }

        /// <summary>
        /// Returns false, so CheckTabAvailability always takes the hidden-header branch.
        /// </summary>
        private bool IsOnDemandEnabled
        {
            get
            {
                return false;
            }
        }
    }
}

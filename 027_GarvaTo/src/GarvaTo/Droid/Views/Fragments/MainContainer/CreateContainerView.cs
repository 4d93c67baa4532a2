/*
 * Hosts a tabbed pager inside a fragment and keeps the selected tab and the tab header in sync
 * with the view model and the user account. OnCreateView builds the adapter from GetTabs, wires
 * the pager and indicator, then schedules a jump to the view model's default tab. While resumed,
 * account updates re-run AdjustTabsVisibility, which rebuilds the adapter when the tab count no
 * longer matches and hides the header when on-demand is off. Page selections write the chosen tab
 * back to the view model, and Hide and Show slide the header out of and into view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Android.Support.V4.View;
using Android.Views;
using Android.Views.Animations;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Droid.Views;
using Cirrious.MvvmCross.ViewModels;
using GarvaTo.Droid.Adapters;
using GarvaTo.Droid.ClientSpecific;
using GarvaTo.Droid.UIControls;
using GarvaTo.Features.Account;
using GarvaTo.Features.UserHistory.Schema;
using GarvaTo.ViewModels.Create;
using GarvaTo.ViewModels.Playlists;
using GarvaTo.ViewModels.Radio;
using Exception = System.Exception;

namespace GarvaTo.Droid.Views.Fragments.MainContainer
{
    public class CreateContainerView : FragmentBase, ViewPager.IOnPageChangeListener, IQuickReturn
    {
        /// <summary>
        /// Created in the constructor so the delayed tab switch is posted on the thread that builds
        /// the fragment.
        /// </summary>
        private readonly Handler _handler;

        private ViewPageAdapter _adapter;
        private TabPageIndicator _pageIndicator;
        /// <summary>
        /// Starts false, so the first Show call always runs its animation.
        /// </summary>
        private bool _shown;
        private CustomViewPager _viewPager;
        private View _tabsHeader;
        private IAccount _userAccount;

        protected TabInfo CurrentTab
        {
            // Yields null until OnCreateView has assigned both the adapter and the pager.
            get
            {
                if (_adapter != null && _viewPager != null)
                    return _adapter.Tabs[_viewPager.CurrentItem];
                return null;
            }
        }

        private CreateContainerViewModel CreateContainerViewModel
        {
            get { return ViewModel as CreateContainerViewModel; }
        }

        public CreateContainerView()
            : base(Resource.Layout.CreateContainerView)
        {
            _handler = new Handler();
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Resolved here rather than in OnResume, which depends on it already being set.
            _userAccount = Mvx.Resolve<IAccount>();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View rootView = base.OnCreateView(inflater, container, savedInstanceState);

            _adapter = new ViewPageAdapter(Activity, ChildFragmentManager, GetTabs());
            
            _viewPager = rootView.FindViewById<CustomViewPager>(Resource.Id.CreateContainer_Pager);
            _viewPager.Adapter = _adapter;
            // Keeps up to three pages on each side of the current one alive instead of recreating
            // them on swipe.
            _viewPager.OffscreenPageLimit = 3;

            _pageIndicator = rootView.FindViewById<TabPageIndicator>(Resource.Id.CreateContainer_Indicator);
            // The indicator drives the pager, so page events reach this class through the listener
            // it forwards to.
            _pageIndicator.SetViewPager(_viewPager, 0);
            _pageIndicator.SetOnPageChangeListener(this);
            
            _tabsHeader = rootView.FindViewById(Resource.Id.CreateContainer_Tabs_Header);

            NavigateToDefaultTab();

            return rootView;
        }

        public override void OnDestroy()
        {
            // Detaches this fragment from the indicator so it is not called after destruction.
            _pageIndicator.SetOnPageChangeListener(null);
            base.OnDestroy();
        }

        public override void OnResume()
        {
            base.OnResume();
            AdjustTabsVisibility();
            // Subscribed here and removed in OnPause, so each resume adds exactly one handler and
            // paused fragments get no updates.
            _userAccount.UserAccountUpdated += OnUserAccountUpdated;
        }

        public override void OnPause()
        {
            base.OnPause();
            _userAccount.UserAccountUpdated -= OnUserAccountUpdated;
        }

        private void OnUserAccountUpdated(IAccountInfo accountInfo)
        {
            AdjustTabsVisibility();
        }

        private void AdjustTabsVisibility(bool isLoad = false)
        {
            // Expected count is 1, or 2 when on-demand is enabled.
            var tabCount = 1 + (CreateContainerViewModel.IsOnDemandEnabled ? 1 : 0);
            // A mismatch replaces the whole adapter and re-selects the default tab rather than
            // patching the existing pages.
            if (_adapter.Tabs.Count != tabCount)
            {
                _adapter = new ViewPageAdapter(Activity, ChildFragmentManager, GetTabs());
                _viewPager.Adapter = _adapter;
                NavigateToDefaultTab();
            }

            // Hide non radio tabs, e.g. 'On Demand' tab header.
            _tabsHeader.Visibility = CreateContainerViewModel.IsOnDemandEnabled ? ViewStates.Visible : ViewStates.Gone;
        }

        protected IList<TabInfo> GetTabs()
        {
            return new List<TabInfo>
            {
                new TabInfo // Preselected prerolls
                {
                    ViewType = typeof (CreateAMixHomeView),
                    Title = Strings.Translation.C_CreateTabArtistMixes,
                    ViewModelRequest = MvxViewModelRequest.GetDefaultRequest(typeof (CreateAMixHomeViewModel)),
                    NavigationPage = NavigationPage.Create,
                    NavigationSubPage = NavigationSubPage.CreateAMixHome
                }
            };
        }

        private void NavigateToDefaultTab()
        {
            var tabs = _adapter.Tabs;
            // Matches on the requested view model type, so a DefaultTab value that names no tab's
            // view model leaves the pager where it is.
            var destinationTab = tabs.FirstOrDefault(item => item.ViewModelRequest.ViewModelType == CreateContainerViewModel.DefaultTab);
            if (destinationTab != null)
            {
                // adding some artificial delay before switching to the default tab
                _handler.PostDelayed(() => _viewPager.SetCurrentItem(tabs.IndexOf(destinationTab), true), 200);
            }
        }

        #region Pager Listener Overrides

        public void OnPageScrollStateChanged(int state)
        {
            // nothing needs to follow.
        }

        public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
        {
            // nothing needs to follow.
        }

        public void OnPageSelected(int position)
        {
            if (CurrentTab != null)
            {
                // Saved so NavigateToDefaultTab can return here the next time the tabs are built.
                CreateContainerViewModel.DefaultTab = CurrentTab.ViewType; // Attempt to retain selected tab.
                // Only tabs with a sub-page report navigation, and both NavigationPage and
                // NavigationSubPage must have values for the call.
                if (BaseViewModel != null && CurrentTab.NavigationSubPage.HasValue)
                {
                    BaseViewModel.OnNavigationSubPageChanged(CurrentTab.NavigationPage.Value,
                        CurrentTab.NavigationSubPage.Value);
                }
            }
        }

        #endregion

        /// <summary>
        /// No guard on _shown, so repeated calls restart the same hide animation.
        /// </summary>
        public void Hide()
        {
            _shown = false;
            // Moving up by the header's Bottom edge pushes it fully above its parent's top, e.g. a
            // header ending at 120 px moves to -120.
            _tabsHeader.Animate()
                .TranslationY(-_tabsHeader.Bottom)
                .SetDuration(300)
                .SetInterpolator(new DecelerateInterpolator());
        }

        public void Show()
        {
            if (_shown)
            {
                return;
            }
            _shown = true;
            _tabsHeader.Animate()
                .TranslationY(0)
                .SetDuration(300)
                .SetInterpolator(new DecelerateInterpolator());
        }
    }
}

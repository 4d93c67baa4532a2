/*
 * Hosts the mixes screen: a swipeable pager of two tabs, categories and genres, each showing a
 * MixesGroupView bound to its own MixesViewModel request, with a tab indicator in a header.
 * OnCreateView builds the tabs and wires the pager, indicator and header; it must run before Show,
 * Hide or page selection, which use those fields. Page changes arrive through the indicator and
 * are forwarded to the base view model as navigation-page changes. Show and Hide slide the header
 * in and out and are exposed through IQuickReturn, which MixesGroupView hands to its scroll
 * listener.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.Animation;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.View;
using Android.Views;
using Android.Views.Animations;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;
using GarvaTo.Features.Errors;
using GarvaTo.Features.UserHistory.Schema;
using GarvaTo.Features.Utilities.Logging;
using Nokia.Music.Private.Types.Views;
using GarvaTo.Strings;
using GarvaTo.ViewModels;
using GarvaTo.ViewModels.Radio;
using GarvaTo.Droid.Adapters;
using GarvaTo.Droid.ClientSpecific;
using GarvaTo.Droid.UIControls;
using GarvaTo.Droid.Views.Fragments.Mixes;
using FullResource = global::GarvaTo.Droid.Resource;

namespace GarvaTo.Droid.Views.Fragments.MainContainer
{
    public class MixesContainerView : FragmentBase, ViewPager.IOnPageChangeListener, IQuickReturn
    {
        private ViewPageAdapter _adapter;
        private TabPageIndicator _pageIndicator;
        private bool _shown;
        private CustomViewPager _viewPager;
        private View _tabsHeader;

        /// <summary>
        /// Null until OnCreateView has set the adapter and pager; after that, the tab at the
        /// pager's current page.
        /// </summary>
        protected TabInfo CurrentTab
        {
            get
            {
                if (_adapter != null && _viewPager != null)
                {
                    return _adapter.Tabs[_viewPager.CurrentItem];
                }
                return null;
            }
        }

        public MixesContainerView()
            : base(FullResource.Layout.mixes_container_view)
        {
        }
        
        /// <summary>
        /// Slides the header up by its bottom coordinate so it ends fully above the view. Unlike
        /// Show, it animates on every call, even when the header is already hidden.
        /// </summary>
        public void Hide()
        {
            _shown = false;
            _tabsHeader.Animate()
                .TranslationY(-_tabsHeader.Bottom)
                .SetDuration(300)
                .SetInterpolator(new DecelerateInterpolator());
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View root = base.OnCreateView(inflater, container, savedInstanceState);

            _viewPager = root.FindViewById<CustomViewPager>(FullResource.Id.mixes_pager);
            var tabs = GetTabs();
            _adapter = new ViewPageAdapter(Activity, ChildFragmentManager, tabs);
            _viewPager.Adapter = _adapter;
            // Keeps up to three pages on each side alive, so with two tabs both stay created while
            // swiping.
            _viewPager.OffscreenPageLimit = 3;

            _pageIndicator = root.FindViewById<TabPageIndicator>(FullResource.Id.mixes_page_indicator);
            // ReSharper disable once PossibleNullReferenceException
            _pageIndicator.SetViewPager(_viewPager, 0);
            // Page changes are received through the indicator, which was bound to the pager on the
            // line above.
            _pageIndicator.SetOnPageChangeListener(this);

            _tabsHeader = root.FindViewById(FullResource.Id.mixes_header);

            return root;
        }

        public void OnPageScrollStateChanged(int state)
        {
        }

        public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
        {
        }

        public void OnPageSelected(int position)
        {
            if (BaseViewModel != null)
            {
                // Tabs without a navigation page are skipped; GetTabs gives both tabs one.
                NavigationPage? analyticsPage = _adapter.Tabs[position].NavigationPage;
                if (analyticsPage != null)
                {
                    BaseViewModel.OnNavigationPageChanged(_adapter.Tabs[position].NavigationPage.Value);
                }
            }
        }

        /// <summary>
        /// Records whether the adapter and its tab list exist, the tab count and the page position,
        /// then sends the logger content returned for 200 to the error log store.
        /// </summary>
        private void LogDiagnostics(int position)
        {
            var adapter = "Null";
            var adapterTabs = "Null";
            var adapterTabsCount = "n/a";

            if (_adapter != null)
            {
                adapter = "Not Null";
                if (_adapter.Tabs != null)
                {
                    adapterTabs = "Not Null";
                    var count = _adapter.Tabs.Count();
                    adapterTabsCount = count.ToString(CultureInfo.InvariantCulture);
                }
            }

            Logger.Info(this, string.Format(CultureInfo.InvariantCulture, "_adapter={0}, _adapter.Tabs={1}, _adapter.Tabs.Count={2}, position={3}", adapter, adapterTabs, adapterTabsCount, position));
            var diagnostics = Logger.LoggerInstance.GetContent(200);
            Mvx.Resolve<IErrorLogStore>().LogInfoAsync("Bug 146889", ErrorCategory.Data, diagnostics);
        }

        public void Show()
        {
            // Animates only while hidden. _shown starts false, so the first call always slides the
            // header to its resting position.
            if (!_shown)
            {
                _shown = true;
                _tabsHeader.Animate()
                    .TranslationY(0)
                    .SetDuration(300)
                    .SetInterpolator(new DecelerateInterpolator());
            }
        }

        protected IList<TabInfo> GetTabs()
        {
            // Each tab's view model is asked for 3 mixes per group.
            const int NumberOfMixesToDisplay = 3;

            var collection = new List<TabInfo>();
            var mixCollectionRequest = CreateViewModelRequest(GroupType.MixCollection, NumberOfMixesToDisplay);
            var mixGenreRequest = CreateViewModelRequest(GroupType.Mixgenre, NumberOfMixesToDisplay);

            collection.Add(new TabInfo
            {
                ViewType = typeof(MixesGroupView),
                Title = Translation.C_MixesCategoriesView,
                ViewModelRequest = mixCollectionRequest,
                NavigationPage = NavigationPage.RadioMixTypeCollection,
            });

            collection.Add(new TabInfo
            {
                ViewType = typeof(MixesGroupView),
                Title = Translation.C_MixGenresView,
                ViewModelRequest = mixGenreRequest,
                NavigationPage = NavigationPage.RadioMixTypeGenre,
            });

            return collection;
        }
        /// <summary>
        /// Builds the request MvvmCross uses to create a MixesViewModel with string parameters;
        /// e.g. GroupType.Mixgenre and 3 give groupType "Mixgenre" and numberOfMixes "3", with the
        /// count formatted invariantly.
        /// </summary>
        private static MvxViewModelRequest CreateViewModelRequest(GroupType groupType, int numberOfMixes)
        {
            return new MvxViewModelRequest
            {
                ParameterValues = new Dictionary<string, string>
                {
                    { "groupType", groupType.ToString() },
                    { "numberOfMixes", numberOfMixes.ToString(CultureInfo.InvariantCulture) }
                },

                ViewModelType = typeof(MixesViewModel)
            };
        }
    }
}

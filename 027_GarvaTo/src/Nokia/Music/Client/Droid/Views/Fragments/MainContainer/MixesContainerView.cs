/*
 * Builds a two-tab pager of mix groups and slides its tab header in and out of view. OnCreateView
 * inflates the layout, wires a CustomViewPager to a ViewPageAdapter filled from GetTabs, and
 * registers this view as the indicator's page-change listener. OnPageSelected then maps the
 * selected position back to a tab's navigation page and reports it to the view model. Show and
 * Hide share the _shown flag and animate the header found in OnCreateView, so both need that
 * method to have run first.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.View;
using Android.Views;
using Android.Views.Animations;
using Nokia.Music.Client.Droid.Adapters;
using Nokia.Music.Client.Droid.ClientSpecific;
using Nokia.Music.Client.Droid.UIControls;
using Nokia.Music.Client.Droid.Views.Fragments.Mixes;
using Nokia.Music.Features.Errors;
using Nokia.Music.Features.UserHistory.Schema;
using Nokia.Music.Features.Utilities.Logging;
using Nokia.Music.Private.Types.Views;
using Nokia.Music.Strings;
using Nokia.Music.ViewModels.Radio;
using Cirrious.MvvmCross.ViewModels;

namespace Nokia.Music.Client.Droid.Views.Fragments.MainContainer
{
    public class MixesContainerView : TabViewBase, ViewPager.IOnPageChangeListener, IQuickReturn
    {
        private ViewPageAdapter _adapter;
        private TabPageIndicator _pageIndicator;
        /// <summary>
        /// Starts false, so the first Show call animates the header to zero even if it was never
        /// hidden.
        /// </summary>
        private bool _shown;
        private CustomViewPager _viewPager;
        private View _tabsHeader;

        public MixesContainerView()
            : base(Resource.Layout.HubV8)
        {
        }

        /// <summary>
        /// Animates every time, even when the header is already hidden. Bottom is read at call
        /// time, so a header with Bottom 120 gets TranslationY -120, which puts its lower edge at
        /// the parent's top.
        /// </summary>
        public void Hide()
        {
            this._shown = false;
            this._tabsHeader.Animate()
                .TranslationY(-this._tabsHeader.Bottom)
                .SetDuration(300)
                .SetInterpolator(new DecelerateInterpolator());
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = base.OnCreateView(inflater, container, savedInstanceState);
            this._viewPager = view.FindViewById<CustomViewPager>(Resource.Id.hub_view_pager);
            IList<TabInfo> tabs = GetTabs();
            this._adapter = new ViewPageAdapter(Activity, ChildFragmentManager, tabs);
            this._viewPager.Adapter = this._adapter;
            // With only two tabs, a limit of 3 keeps both tab fragments alive while the user
            // switches between them.
            this._viewPager.OffscreenPageLimit = 3;
            this._pageIndicator = view.FindViewById<TabPageIndicator>(Resource.Id.hub_tab_page_indicator);
            // Binds the indicator to the pager, starting on the first tab, then routes page
            // changes through this class.
            this._pageIndicator.SetViewPager(this._viewPager, 0);
            this._pageIndicator.SetOnPageChangeListener(this);
            this._tabsHeader = view.FindViewById(Resource.Id.hub_header);
            return view;
        }

        #region ViewPager.IOnPageChangeListener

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
                // Position indexes the adapter's tabs in GetTabs order, so 0 gives MixesCategories
                // and 1 gives MixesGenres; a position outside the tab list makes
                // ToList()[position] throw.
                BaseViewModel.OnNavigationPageChanged(_adapter.Tabs.ToList()[position].NavigationPage);
            }
        }

        /// <summary>
        /// Records whether the adapter and its tabs are null, along with the tab count and the
        /// position, to the logger. It then stores the logger's recent content through the resolved
        /// IErrorLogStore under the diagnostics category.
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
                    int count = _adapter.Tabs.Count();
                    adapterTabsCount = count.ToString();
                }
            }
            Logger.Info(this, string.Format("_adapter={0}, _adapter.Tabs={1}, _adapter.Tabs.Count={2}, position={3}", adapter, adapterTabs, adapterTabsCount, position));
            var logContent = Logger.LoggerInstance.GetContent(200);
            Cirrious.CrossCore.Mvx.Resolve<IErrorLogStore>().LogInfoAsync("Bug 146889", ErrorCategory.Diagnostics, logContent);
        }
        #endregion

        #region IQuickReturn
        public void Show()
        {
            // Only the change from hidden to shown animates, so repeated calls while shown do
            // nothing.
            if (!this._shown)
            {
                this._shown = true;
                this._tabsHeader.Animate()
                    .TranslationY(0)
                    .SetDuration(300)
                    .SetInterpolator(new DecelerateInterpolator());
            }
        }
        #endregion

        #region private & protected functions
        /// <summary>
        /// List order fixes the tab positions, and OnPageSelected relies on that order to find each
        /// NavigationPage.
        /// </summary>
        protected IList<TabInfo> GetTabs()
        {
            var list = new List<TabInfo>();

            // Both tabs use the same view type and differ only in their request parameters, each
            // asking for 3 mixes.
            var mixesRequest = CreateViewModelRequest(GroupType.MixesCategories, 3);
            var genresRequest = CreateViewModelRequest(GroupType.Genres, 3);

            list.Add(new TabInfo
            {
                ViewType = typeof(MixesGroupView),
                Title = Translation.C_MixesCategoriesView,
                ViewModelRequest = mixesRequest,
                NavigationPage = NavigationPage.MixesCategories
            });

            list.Add(new TabInfo
            {
                ViewType = typeof(MixesGroupView),
                Title = Translation.C_MixGenresView,
                ViewModelRequest = genresRequest,
                NavigationPage = NavigationPage.MixesGenres,
            });

            return list;
        }

        private static MvxViewModelRequest CreateViewModelRequest(GroupType groupType, int numberOfMixes)
        {
            // Parameters travel as strings. The invariant culture keeps 3 as "3" whatever the
            // device locale, and the group type is passed as its enum name.
            return new MvxViewModelRequest
            {
                ParameterValues = new Dictionary<string, string>
                    {
                        { "groupType", groupType.ToString() },
                        { "numberOfMixes", numberOfMixes.ToString(NumberFormatInfo.InvariantInfo) },
                    },
                ViewModelType = typeof(MixesViewModel),
            };
        }
        #endregion
    }
}

namespace Nokia.Music.Client.Droid
{
    using System;
    using Android.App;
    using Android.Content;
    using Android.Runtime;
    using Android.Support.V4.View;
    using Android.Support.V7.Widget;
    using Android.Views;
    using Cirrious.CrossCore;
    using Features.Analytics.Collectors;
    using Listeners;
    using Nokia.Music.Client.Droid.ClientSpecific;
    using Object = Java.Lang.Object;
    using SearchView = Android.Support.V7.Widget.SearchView;
    using Fragment = Android.Support.V4.App.Fragment;

    /// <summary>
    /// Base activity that ties the action bar search item to this activity's searchable
    /// configuration. Subclasses handle a chosen suggestion in HandleSearchSelection.
    /// </summary>
    public abstract class SearchBase : Views.ViewBase
    {
        protected IMenu SearchMenu { get; private set; }

        protected IMenuItem SearchMenuItem { get; private set; }

        protected SearchView SearchView { get; private set; }

        public INavigationAnalyticsCollector NavigationAnalytics
        {
            get
            {
                return Mvx.Resolve<INavigationAnalyticsCollector>();
            }
        }
        
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            SearchMenu = menu;
            SearchMenuItem = menu.FindItem(Resource.Id.mnu_search);
            // The inflated menu must contain mnu_search. The expand listener and the action view
            // both come from that one item.
            MenuItemCompat.SetOnActionExpandListener(SearchMenuItem, new SearchListener(NavigationAnalytics));

            var searchManager = (SearchManager)GetSystemService(SearchService);
            SearchView = MenuItemCompat.GetActionView(SearchMenuItem).JavaCast<SearchView>();

            // Searchable metadata is looked up for this activity's ComponentName, so suggestions
            // come from the provider that metadata names.
            var searchableInfo = searchManager.GetSearchableInfo(ComponentName);

            SearchView.SetSearchableInfo(searchableInfo);
            SearchView.SetIconifiedByDefault(true);

            SearchView.SetOnQueryTextListener(new SoftKeyboardListener());
            SearchView.QueryTextSubmit += SearchView_QueryTextSubmit;
            return true;
        }

        protected virtual void OnQueryTextSubmitted(string query)
        {
        }

        private void SearchView_QueryTextSubmit(object sender, SearchView.QueryTextSubmitEventArgs e)
        {
            OnQueryTextSubmitted(e.Query);
        }

        /// <summary>
        /// Suggestion taps arrive here when the activity is reused rather than recreated. The base
        /// implementation is not called.
        /// </summary>
        protected override void OnNewIntent(Intent intent)
        {
            HandleSearchSelection(intent);
        }

        protected abstract void HandleSearchSelection(Intent intent);

        /// <summary>
        /// SearchMenu is null until OnCreateOptionsMenu has run. Clear removes every item in the
        /// menu, not only the search item.
        /// </summary>
        protected void CollapseMenu()
        {
            // if an item has been clicked and we are in search mode, clear out the search menu
            // as we don't need to view the search results page behind the detail view
            SearchMenu.Clear();
        }
    }
}

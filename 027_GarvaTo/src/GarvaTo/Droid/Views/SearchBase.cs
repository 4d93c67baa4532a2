/*
 * Base activity for screens with a search box in the action bar. OnCreateOptionsMenu finds the
 * search menu item, sets it up with the activity's searchable info, makes the activity the query
 * and suggestion listener, and attaches a suggestions adapter that starts with no cursor.
 * Subclasses then push results through SetSuggestionsAdapter, which writes them into a
 * MatrixCursor whose columns are From and swaps it into that adapter. Subclasses override the
 * listener methods, hint and column mapping.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Database;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Views;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Droid.Platform;
using Cirrious.CrossCore.Platform;
using Cirrious.MvvmCross.ViewModels;
using GarvaTo.Droid.Adapters;
using GarvaTo.Droid.Extensions;
using GarvaTo.Droid.Listeners;
using GarvaTo.Features.Analytics.Collectors;

namespace GarvaTo.Droid.Views
{
    /// <summary>
    /// T is created with new() to bind each suggestion row's views to the cursor columns.
    /// </summary>
    public abstract class SearchBase<T> : ViewBase, SearchView.IOnQueryTextListener, SearchView.IOnSuggestionListener where T : SimpleCursorAdapter.IViewBinder, new()
    {
        protected IMenu SearchMenu { get; private set; }
        protected IMenuItem SearchMenuItem { get; private set; }
        protected SearchView SearchView { get; private set; }

        /// <summary>
        /// Resolved from the container on every access.
        /// </summary>
        public INavigationAnalyticsCollector NavigationAnalytics { get { return Mvx.Resolve<INavigationAnalyticsCollector>(); } }

        protected virtual int SuggestionResId { get { return Resource.Layout.list_item_suggestion; } }
        /// <summary>
        /// Column names of the suggestion cursor; rows from SetSuggestionsAdapter must supply one
        /// value per column in this order.
        /// </summary>
        protected virtual string[] From { get { return new string[] { "_id", "Name" }; } }
        protected virtual int[] To { get { return new int[] { Resource.Id.textViewHolder }; } }
        protected virtual string Hint { get { return string.Empty; } }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            SearchMenu = menu;

            // The menu passed in must already contain the searchView item; this method does not
            // inflate it.
            SearchMenuItem = menu.FindItem(Resource.Id.searchView);
            MenuItemCompat.SetOnActionExpandListener(SearchMenuItem, new SearchListener(NavigationAnalytics));
            var searchManager = GetSystemService(Context.SearchService) as SearchManager;
            SearchView = MenuItemCompat.GetActionView(SearchMenuItem).JavaCast<SearchView>();
            var info = searchManager.GetSearchableInfo(this.ComponentName);
            SearchView.SetSearchableInfo(info);
            SearchView.SetIconifiedByDefault(true);
            SearchView.SetOnQueryTextListener(this);
            SearchView.SetOnSuggestionListener(this);
            SearchView.QueryHint = Hint;
            // The adapter starts with a null cursor; rows arrive later through ChangeCursor.
            var suggestionsAdapter = new SuggestionSimpleCursorAdapter(this, SuggestionResId, null, From, To, 0);
            suggestionsAdapter.ViewBinder = new T();
            SearchView.SuggestionsAdapter = suggestionsAdapter;

            return true;
        }

        public virtual bool OnQueryTextChange(string newText)
        {
            // Returning false lets the SearchView handle text changes itself, for example showing
            // suggestions.
            return false;
        }

        public virtual bool OnQueryTextSubmit(string query)
        {
            // Returning true marks the submit as handled.
            return true;
        }

        public virtual bool OnSuggestionClick(int position)
        {
            // Closes the search view after a suggestion is picked; the click counts as handled.
            SearchMenuItem.CollapseActionView();
            return true;
        }

        public virtual bool OnSuggestionSelect(int position)
        {
            return true;
        }

        /// <summary>
        /// At most count suggestions are shown: five items with the default count of 3 give a
        /// cursor of three rows.
        /// </summary>
        protected void SetSuggestionsAdapter<G>(List<G> suggestions, Func<int, G, Java.Lang.Object[]> outFunc, int count = 3)
        {
            if (suggestions != null && suggestions.Count > 0)
            {
                var suggestionCursor = GetCursor(suggestions.Take(Math.Min(count, suggestions.Count)), outFunc);
                SearchView.SuggestionsAdapter.ChangeCursor(suggestionCursor);
                SearchView.SuggestionsAdapter.NotifyDataSetChanged();
            }
            else
            {
                // An empty or null list clears the suggestions by setting the cursor to null.
                SearchView.SuggestionsAdapter.ChangeCursor(null);
            }
        }

        private ICursor GetCursor<G>(IEnumerable<G> match, Func<int, G, Java.Lang.Object[]> outFunc)
        {
            var suggestionCursor = new MatrixCursor(From);
            var index = 0;
            foreach (var result in match)
            {
                // outFunc gets each row's zero-based position and item and must return one value
                // per From column, such as an id and a name for the default columns.
                suggestionCursor.AddRow((outFunc(index, result)));

                index++;
            }

            return suggestionCursor;
        }
    }
}

/*
 * Android activity for searching tracks, albums and artists. Typing non-empty text in the toolbar
 * search box asks the view model for suggestions, which come back through a callback and are
 * posted to the UI thread as the suggestion list. Submitting a query or picking a suggestion
 * stores SearchTerm, starts SearchCommand and scrolls the three result lists back to the top. Each
 * list has its own endless-scroll listener for paging, and the count buttons act as tabs that
 * switch lists through view-model commands. Widget properties look views up lazily, so they work
 * only after SetContentView in OnCreate.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.Widget;
using Android.Views;
using Android.Views.InputMethods;
using Android.OS;
using Android.Support.V7.Widget;
using Cirrious.MvvmCross.Binding.BindingContext;
using GarvaTo.Commands;
using GarvaTo.Features.UserHistory.Schema;
using GarvaTo.Droid.Adapters;
using GarvaTo.Droid.UIControls;
using GarvaTo.Strings;
using GarvaTo.ViewModels.Search;
using GarvaTo.Models;
using GarvaTo.Features.Utilities.Collections;
using GarvaTo.Converters;
using Java.Lang;
using Object = Java.Lang.Object;
using Exception = System.Exception;

namespace GarvaTo.Droid.Views
{
    /// <summary>
    /// The keyboard pans the window instead of resizing it, Up navigation targets
    /// MainContainerView, and the screen is locked to portrait.
    /// </summary>
    [Activity(WindowSoftInputMode = SoftInput.AdjustPan, ParentActivity = typeof(MainContainerView), ScreenOrientation = ScreenOrientation.Portrait)]
    public class SearchBrowseView : SearchBase<SuggestionCursorBinder>
    {
        /// <summary>
        /// Created in OnCreateBindings and kept so the binding set can bind each listener's Text to
        /// that list's result total.
        /// </summary>
        private EndlessRecyclerOnScrollListener _trackScrollListener;
        private EndlessRecyclerOnScrollListener _albumScrollListener;
        private EndlessRecyclerOnScrollListener _artistScrollListener;

        /// <summary>
        /// Backing fields for the lazy widget properties at the end of the class; each stays null
        /// until its first successful lookup.
        /// </summary>
        private Cirrious.MvvmCross.Droid.Support.RecyclerView.MvxCustomRecyclerView _tracksListSearch;
        private Cirrious.MvvmCross.Droid.Support.RecyclerView.MvxCustomRecyclerView _artistsListSearch;
        private Cirrious.MvvmCross.Droid.Support.RecyclerView.MvxCustomRecyclerView _albumsListSearch;
        private LinearLayout _searchPlaceholder;
        private LinearLayout _searchResults;
        private LinearLayout _searchTabs;
        private ProgressBar _loader;
        private EnhancedButton _tracksCountButton;
        private EnhancedButton _albumsCountButton;
        private EnhancedButton _artistsCountButton;
        private TextView _noSearchResultsView;
        private TextView _toolbarTitle;
        private HorizontalScrollView _tabScrollView;

        protected override int ToolbarResourceId { get { return Resource.Id.default_toolbar; } }
        protected override string Hint { get { return Translation.C_SearchHint; } }

        /// <summary>
        /// OnStateChanged runs after the menu is inflated and the base call returns, because it
        /// expands or collapses SearchMenuItem.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.search_browse_toolbar_menu, menu);
            bool result = base.OnCreateOptionsMenu(menu);
            OnStateChanged();
            return result;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // A null item skips the switch and goes straight to the base handler.
            if (item != null)
            {
                switch (item.ItemId)
                {
                    case Android.Resource.Id.Home:
                        // In playlist mode the Up arrow behaves like Back; otherwise the break
                        // hands Home to the base handler.
                        if (SearchBrowseViewModel.TrackSearchIsInPlaylistMode)
                        {
                            OnBackPressed();
                            return true;
                        }
                        break;
                     case Resource.Id.search_browse_search_menu_item:
                        // Opens the search box prefilled with the current term; passing false to
                        // SetQuery fills the text without submitting it. The toolbar title click
                        // does the same.
                        SearchMenuItem.ExpandActionView();
                        SearchView.SetQuery(SearchBrowseViewModel.SearchTerm, false);
                        return true;
                }
            }

            return base.OnOptionsItemSelected(item);
        }

        public override bool OnQueryTextChange(string newText)
        {
            // Null or empty text requests no suggestions, but the base class still sees every
            // change.
            if (!string.IsNullOrEmpty(newText))
            {
                // The request carries SuggestionsRecieved as its callback, so results arrive later
                // through that method.
                SearchBrowseViewModel.SearchRequestedCommand.Execute(new SearchBoxSuggestionsRequest(newText, SuggestionsRecieved));
            }
            return base.OnQueryTextChange(newText);
        }

        private void SuggestionsRecieved(SearchBoxSuggestionsRequest request)
        {
            // A request that produced no suggestion list leaves the current suggestions as they
            // are.
            if (request.Suggestions == null)
            {
                return;
            }

            // The adapter update is posted to the UI thread. Each string becomes a row of {index,
            // text}, and Cast<string> expects every suggestion to be a string.
            Dispatcher.ToUi(() => SetSuggestionsAdapter(request.Suggestions.Cast<string>().ToList(), (i, item) => new Object[] { i, item }, 4));
        }

        public override bool OnSuggestionClick(int position)
        {
            // The analytics event is recorded before the lookup, so it is logged even if the
            // position has no suggestion.
            NavigationAnalytics.RegisterControl(NavigationControl.SearchBoxSuggestedTerm);
            // The position is looked up in the view model's Suggestions, not in the adapter, so
            // the two lists must stay in the same order.
            string suggestion = SearchBrowseViewModel.Suggestions.SafeGetItem(position);
            if (suggestion != null)
            {
                // Runs the same path as a typed submit: collapse, store the term, search and
                // scroll to the top.
                OnQueryTextSubmit(suggestion);
            }
            return base.OnSuggestionClick(position);
        }

        protected override void OnCreate(Bundle bundle)
        {
            // The layout must be set before the properties below are used; before that
            // FindViewById finds nothing.
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.search_browse_view);

            // Sets the duration used by the FadeVisibility bindings on SearchResults and
            // SearchPlaceholder.
            FadeVisibilityBinding.Duration = 100;
            ArtistsListSearch.ItemTemplateId = Resource.Layout.search_list_view_item_artist;
            AlbumsListSearch.ItemTemplateId = Resource.Layout.search_list_view_item_album;
            TracksListSearch.ItemTemplateId = Resource.Layout.search_list_view_item_track;
        }

        protected override void OnCreateToolbar()
        {
            base.OnCreateToolbar();
            // Shows a prompt in the custom title view and blanks the action bar title so no second
            // title appears. ToolbarTitle is also bound to SearchTerm in OnCreateBindings.
            ToolbarTitle.Text = Translation.C_SearchAllPromtPaid;
            SupportActionBar.Title = string.Empty;
        }

        public override bool OnQueryTextSubmit(string query)
        {
            // Collapses the search box first so the results area is not covered.
            SearchMenuItem.CollapseActionView();

            SearchBrowseViewModel.SearchTerm = query;
            // The search is started without awaiting it; loading, result and visibility changes
            // reach the screen through the bindings.
            SearchBrowseViewModel.SearchCommand.ExecuteAsync();
            // All three lists jump back to the top so new results are not shown at an old scroll
            // offset.
            TracksListSearch.ScrollToPosition(0);
            AlbumsListSearch.ScrollToPosition(0);
            ArtistsListSearch.ScrollToPosition(0);
            return base.OnQueryTextSubmit(query);
        }

        private void OnStateChanged()
        {
            // Any results, or a search still loading, hide the search box; otherwise it opens for
            // typing. For example, totals of 0, 0 and 0 with IsLoading false expand it.
            if (SearchBrowseViewModel.TotalTrackResults + SearchBrowseViewModel.TotalAlbumResults + SearchBrowseViewModel.TotalArtistResults > 0 || SearchBrowseViewModel.IsLoading)
            {
                SearchMenuItem.CollapseActionView();
            }
            else
            {
                SearchMenuItem.ExpandActionView();
            }
            // The search item is made visible in both branches.
            SearchMenuItem.SetVisible(true);
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Handlers are attached here and detached in OnPause, so each resume adds exactly one
            // subscription per control.
            ToolbarTitle.Click += OnToolbarTitleClick;
            TrackCountButton.Click += OnTrackCountButtonClick;
            AlbumsCountButton.Click += OnAlbumsCountButtonClick;
            ArtistCountButton.Click += OnArtistsCountButtonClick;
        }

        protected override void OnPause()
        {
            base.OnPause();
            // Each removal uses the same method group as the matching += in OnResume.
            ToolbarTitle.Click -= OnToolbarTitleClick;
            TrackCountButton.Click -= OnTrackCountButtonClick;
            AlbumsCountButton.Click -= OnAlbumsCountButtonClick;
            ArtistCountButton.Click -= OnArtistsCountButtonClick;
        }

        private void OnToolbarTitleClick(object sender, EventArgs e)
        {
            SearchMenuItem.ExpandActionView();
            SearchView.SetQuery(SearchBrowseViewModel.SearchTerm, false);
        }
        private void OnTrackCountButtonClick(object sender, EventArgs e)
        {
            // The cast relies on this handler being attached only to an EnhancedButton.
            var button = (EnhancedButton)sender;
            // The tab command runs first, then the button is scrolled into view if needed.
            SearchBrowseViewModel.TrackSearchTabSelectedCommand.Execute(null);
            ScrollToButtonIfNotFullyVisible(button);
        }
        private void OnAlbumsCountButtonClick(object sender, EventArgs e)
        {
            var button = (EnhancedButton)sender;
            SearchBrowseViewModel.AlbumSearchTabSelectedCommand.Execute(null);
            ScrollToButtonIfNotFullyVisible(button);
        }
        private void OnArtistsCountButtonClick(object sender, EventArgs e)
        {
            var button = (EnhancedButton)sender;
            SearchBrowseViewModel.ArtistSearchTabSelectedCommand.Execute(null);
            ScrollToButtonIfNotFullyVisible(button);
        }

        /// <summary>
        /// GetHitRect gives the button's bounds in its parent's coordinates, which are compared
        /// with the visible window [ScrollX, ScrollX + Width]. Example: ScrollX 0 and Width 400
        /// with a button spanning 380 to 500 fails the right-edge test, so the view scrolls to the
        /// button's X of 380. A fully visible button causes no scroll.
        /// </summary>
        private void ScrollToButtonIfNotFullyVisible(EnhancedButton button)
        {
            var hitRect = new Rect();
            button.GetHitRect(hitRect);
            if (hitRect.Left < TabScrollView.ScrollX || hitRect.Right > TabScrollView.ScrollX + TabScrollView.Width)
            {
                TabScrollView.SmoothScrollTo((int)button.GetX(), (int)button.GetY());
            }
        }

        private SearchBrowseViewModel SearchBrowseViewModel
        {
            // Returns null when ViewModel is not a SearchBrowseViewModel; members of this class
            // use the result without a null check.
            get { return ViewModel as SearchBrowseViewModel; }
        }

        protected override void OnCreateBindings()
        {
            base.OnCreateBindings();

            // The lists are marked fixed-size, so their own size does not change when the
            // adapter's contents change.
            TracksListSearch.HasFixedSize = true;
            AlbumsListSearch.HasFixedSize = true;
            ArtistsListSearch.HasFixedSize = true;

            // This also gives each list its layout manager, which must be in place before items
            // are bound.
            _trackScrollListener = SetupEndlessScroll(TracksListSearch, SearchBrowseViewModel.LoadMoreTracksCommand);
            _albumScrollListener = SetupEndlessScroll(AlbumsListSearch, SearchBrowseViewModel.LoadMoreAlbumsCommand);
            _artistScrollListener = SetupEndlessScroll(ArtistsListSearch, SearchBrowseViewModel.LoadMoreArtistsCommand);

            // An empty footer row is used, and it is shown only while ShownMiniPlayer is true
            // because of the ShowFooter bindings below.
            TracksListSearch.FooterItemTemplateId = Resource.Layout.empty_footer;
            AlbumsListSearch.FooterItemTemplateId = Resource.Layout.empty_footer;
            ArtistsListSearch.FooterItemTemplateId = Resource.Layout.empty_footer;
            var set = this.CreateBindingSet<SearchBrowseView, SearchBrowseViewModel>();
            set.Bind(_trackScrollListener).For("Text").To(vm => vm.TotalTrackResults);
            set.Bind(_albumScrollListener).For("Text").To(vm => vm.TotalAlbumResults);
            set.Bind(_artistScrollListener).For("Text").To(vm => vm.TotalArtistResults);
            set.Bind(Loader).For(x => x.Visibility).To(vm => vm.IsLoading).WithConversion(new BooleanToVisibilityConverter(), null);
            set.Bind(SearchResults).For("FadeVisibility").To(vm => vm.ShowResults);
            // The placeholder shows the inverse of ShowResults; if the binding cannot resolve, it
            // uses false as a fallback.
            set.Bind(SearchPlaceholder).For("FadeVisibility").To(vm => vm.ShowResults).WithConversion(new BooleanInverterConverter(), null).WithFallback(false);
            set.Bind(NoSearchResultsView).For(v => v.Visibility).To(Vm => Vm.EnableNoSearchResults).WithConversion(new BooleanToVisibilityConverter(), null);
            set.Bind(SearchTabs).For(v => v.Visibility).To(vm => vm.ShowResults).WithConversion(new BooleanToVisibilityConverter(), null);

            set.Bind(TrackCountButton).For(v => v.Text).To(vm => vm.TracksResultsText);
            // The button is disabled while its tab is active, and the list's Visible follows the
            // same flag directly. This pattern repeats for albums and artists.
            set.Bind(TrackCountButton).For(v => v.Enabled).To(vm => vm.EnableTrackSearchTab).WithConversion(new BooleanInverterConverter(), null);

            set.Bind(TracksListSearch).For(v => v.ItemsSource).To(vm => vm.TrackSearchResults);
            set.Bind(TracksListSearch).For(v => v.Visible).To(Vm => Vm.EnableTrackSearchTab);
            set.Bind(TracksListSearch).For(v => v.ItemClick).To(vm => vm.ProductSearchResultSelectedCommand);
            // On a track row, the first action downloads the track and the second adds it to a
            // playlist.
            set.Bind(TracksListSearch).For(v => v.FirstItemCommand).To(vm => vm.DownloadTrackCommand);
            set.Bind(TracksListSearch).For(v => v.SecondItemCommand).To(vm => vm.AddProductToPlaylist);
            set.Bind(TracksListSearch).For(v => v.ErrorItemCommand).To(vm => vm.ProductSearchResultDownloadErrorCommand);
            set.Bind(TracksListSearch).For(x => x.ShowFooter).To(vm => vm.ShownMiniPlayer);
            // Playlist mode is read once here, so a later change does not add or remove the
            // context-command binding.
            if (SearchBrowseViewModel.TrackSearchIsInPlaylistMode)
            {
                set.Bind(TracksListSearch).For(v => v.ItemContextCommand).To(vm => vm.AddProductToPlaylist);
            }

            set.Bind(AlbumsCountButton).For(v => v.Text).To(vm => vm.AlbumsResultsText);
            set.Bind(AlbumsCountButton).For(v => v.Enabled).To(vm => vm.EnableAlbumSearchTab).WithConversion(new BooleanInverterConverter(), null);
            set.Bind(AlbumsListSearch).For(v => v.ItemsSource).To(vm => vm.AlbumSearchResults);
            set.Bind(AlbumsListSearch).For(v => v.Visible).To(Vm => Vm.EnableAlbumSearchTab);
            set.Bind(AlbumsListSearch).For(v => v.ItemClick).To(vm => vm.ProductSearchResultSelectedCommand);
            // On an album row, the first action plays the album and the second downloads it.
            set.Bind(AlbumsListSearch).For(v => v.FirstItemCommand).To(vm => vm.PlayProductCommand);
            set.Bind(AlbumsListSearch).For(v => v.SecondItemCommand).To(vm => vm.DownloadAlbumCommand);
            set.Bind(AlbumsListSearch).For(v => v.ErrorItemCommand).To(vm => vm.ProductSearchResultDownloadErrorCommand);
            set.Bind(AlbumsListSearch).For(x => x.ShowFooter).To(vm => vm.ShownMiniPlayer);

            set.Bind(ArtistCountButton).For(v => v.Text).To(vm => vm.ArtistsResultsText);
            set.Bind(ArtistCountButton).For(v => v.Enabled).To(vm => vm.EnableArtistSearchTab).WithConversion(new BooleanInverterConverter(), null);
            set.Bind(ArtistsListSearch).For(v => v.ItemsSource).To(vm => vm.ArtistSearchResults);
            set.Bind(ArtistsListSearch).For(v => v.Visible).To(Vm => Vm.EnableArtistSearchTab);
            // Artists use their own selection command and have no second or error item command
            // bound.
            set.Bind(ArtistsListSearch).For(v => v.ItemClick).To(vm => vm.ArtistSearchResultSelectedCommand);
            set.Bind(ArtistsListSearch).For(v => v.FirstItemCommand).To(vm => vm.ArtistSelectedForPlaybackCommand);
            set.Bind(ArtistsListSearch).For(x => x.ShowFooter).To(vm => vm.ShownMiniPlayer);

            // No target property is named, so the title's default binding target receives
            // SearchTerm.
            set.Bind(ToolbarTitle).To(vm => vm.SearchTerm);

            // None of the bindings above take effect until Apply is called.
            set.Apply();
        }

        /// <summary>
        /// A new LinearLayoutManager is made for each list and shared with its listener, so the
        /// listener reads positions from the manager that lays out that list. Paging is done
        /// through loadMoreCommand.
        /// </summary>
        private EndlessRecyclerOnScrollListener SetupEndlessScroll(Cirrious.MvvmCross.Droid.Support.RecyclerView.MvxCustomRecyclerView recyclerView, IAsyncMusicCommand<int> loadMoreCommand)
        {
            LinearLayoutManager linearLayoutManager = new LinearLayoutManager(this);
            EndlessRecyclerOnScrollListener scrollListener = new EndlessRecyclerOnScrollListener(linearLayoutManager) { LoadPageCommand = loadMoreCommand };
            recyclerView.SetLayoutManager(linearLayoutManager);
            recyclerView.AddOnScrollListener(scrollListener);
            return scrollListener;
        }

        /// <summary>
        /// Each lookup is cached after its first non-null result; a lookup that returns null is not
        /// stored, because ?? tries again on the next access.
        /// </summary>
        public Cirrious.MvvmCross.Droid.Support.RecyclerView.MvxCustomRecyclerView TracksListSearch { get { return _tracksListSearch ?? (_tracksListSearch = FindViewById<Cirrious.MvvmCross.Droid.Support.RecyclerView.MvxCustomRecyclerView>(Resource.Id.tracks_list_search)); } }
        public Cirrious.MvvmCross.Droid.Support.RecyclerView.MvxCustomRecyclerView AlbumsListSearch { get { return _albumsListSearch ?? (_albumsListSearch = FindViewById<Cirrious.MvvmCross.Droid.Support.RecyclerView.MvxCustomRecyclerView>(Resource.Id.albums_list_search)); } }
        public Cirrious.MvvmCross.Droid.Support.RecyclerView.MvxCustomRecyclerView ArtistsListSearch { get { return _artistsListSearch ?? (_artistsListSearch = FindViewById<Cirrious.MvvmCross.Droid.Support.RecyclerView.MvxCustomRecyclerView>(Resource.Id.artists_list_search)); } }
        public LinearLayout SearchPlaceholder { get { return _searchPlaceholder ?? (_searchPlaceholder = FindViewById<LinearLayout>(Resource.Id.search_placeholder)); } }
        public LinearLayout SearchResults { get { return _searchResults ?? (_searchResults = FindViewById<LinearLayout>(Resource.Id.search_results)); } }
        public LinearLayout SearchTabs { get { return _searchTabs ?? (_searchTabs = FindViewById<LinearLayout>(Resource.Id.search_tabs)); } }
        public ProgressBar Loader { get { return _loader ?? (_loader = FindViewById<ProgressBar>(Resource.Id.loader)); } }
        public EnhancedButton TrackCountButton { get { return _tracksCountButton ?? (_tracksCountButton = FindViewById<EnhancedButton>(Resource.Id.track_count_button)); } }
        public EnhancedButton AlbumsCountButton { get { return _albumsCountButton ?? (_albumsCountButton = FindViewById<EnhancedButton>(Resource.Id.albums_count_button)); } }
        public EnhancedButton ArtistCountButton { get { return _artistsCountButton ?? (_artistsCountButton = FindViewById<EnhancedButton>(Resource.Id.artist_count_button)); } }
        public TextView NoSearchResultsView { get { return _noSearchResultsView ?? (_noSearchResultsView = FindViewById<TextView>(Resource.Id.no_search_results)); } }
        public TextView ToolbarTitle { get { return _toolbarTitle ?? (_toolbarTitle = FindViewById<TextView>(Resource.Id.toolbar_title)); } }
        public HorizontalScrollView TabScrollView { get { return _tabScrollView ?? (_tabScrollView = FindViewById<HorizontalScrollView>(Resource.Id.downloads_scroll_view_tabs)); } }
    }
}

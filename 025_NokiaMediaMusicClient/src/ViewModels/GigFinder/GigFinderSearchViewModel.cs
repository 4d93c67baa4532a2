/*
 * Runs a free-text gig search and keeps a history of past searches. A search term comes either
 * from Initialise or from TextSearchCommand. Each non-empty term is added to the recent searches,
 * logged as a "gigsearch" analytics event and stored in SearchText. The base state is then reset
 * and a load begins. CreateApiCommand reads SearchText together with the coordinate it is given,
 * so SearchText must be set before the load starts. It asks the music API for up to GigsPageSize
 * gigs and hands any non-null response to OnGigsCommandCompleted.
 */
using Nokia.Media.MusicClient.Models.Search;
using Nokia.Music;
using Nokia.Music.Private.Types.Gigs;
using Nokia.Service.Analytics;
using Nokia.Utilities.Phone.Input;
using System;
using System.Threading.Tasks;

namespace Nokia.Media.MusicClient.ViewModels.GigFinder
{
    public class GigFinderSearchViewModel : GigFinderListViewModelBase
    {
        #region Fields

        /// <summary>
        /// Largest number of gigs requested from the API in one search call.
        /// </summary>
        private const short GigsPageSize = 100;

        private readonly IRecentSearches recentSearches;

        #endregion

        #region Constructor

        public GigFinderSearchViewModel(IRecentSearchFactory recentSearchFactory)
        {
            ShowGigsWhenLocationOff = true;

            this.TextSearchCommand = new DelegateCommandAsync<string>(
                parameter => this.OnTextSearchCommand(parameter));

            // Past searches are kept under the "RecentGigSearches" key and exposed to the view
            // through SearchHistory.
            this.recentSearches = recentSearchFactory.Create("RecentGigSearches");
        }

        #endregion

        #region Properties

        public Nokia.Music.Features.Utilities.Collections.OptimisedObservableCollection<string> SearchHistory
        {
            get
            {
                return recentSearches.Searches;
            }
        }

        public string SearchText { get; private set; }

        public bool ShowNetworkError
        {
            get
            {
                // True only when no gigs are listed and the network is unavailable, so results
                // that are already loaded are not covered by the error.
                return this.Gigs.Count <= 0 && this.IsNetworkUnavailable;
            }
        }

        /// <summary>
        /// ICommand implementation for text search
        /// </summary>
        public DelegateCommandAsync<string> TextSearchCommand { get; private set; }

        #endregion

        #region Public

        public void ClearSearch()
        {
            this.ResetState();
        }

        /// <summary>
        /// Because the method is async void, callers cannot await the load. A null or empty term
        /// still resets the state, but nothing is recorded, logged or loaded.
        /// </summary>
        public async void Initialise(string searchText)
        {
            this.SearchText = searchText;

            this.ResetState();

            if (!string.IsNullOrEmpty(searchText))
            {
                this.recentSearches.Search(searchText);

                // Send analytics
                AnalyticsLogEvent analyticsData = new AnalyticsLogEvent
                {
                    LogLevel = LogLevel.Secondary,
                    ViewName = "GigFinderSearch",
                    EventName = "gigsearch",
                };

                analyticsData.CustomProperties.Add("params", searchText);
                this.MusicClientAnalytics.LogEvent(analyticsData);

                await this.BeginLoadDataAsync();
            }
        }

        protected override async Task CreateApiCommand(Nokia.Utilities.Phone.Location.ICoordinate coordinate)
        {
            IMusicClient musicClient = this.MusicApiFactory.Create();
            // The API call receives the current SearchText as the query and GigsPageSize as the
            // limit.
            ListResponse<Gig> gigResponse =
                await
                    musicClient.GetGigsAsync(
                        coordinate.Latitude,
                        coordinate.Longitude,
                        this.SearchText,
                        GigsPageSize);

            // A null response is dropped, so this call leaves the gig list as it is.
            if (gigResponse != null)
            {
                this.OnGigsCommandCompleted(gigResponse);
            }
        }

        protected override void NavigatedFromHook()
        {
            // End GigSearch progress indicator in case back to previous page
            if (this.ApplicationScopeProgressIndicator != null
                && this.ApplicationScopeProgressIndicator.IsInProgress(this))
            {
                // Ends the indicator only if this instance started it, so a search still running
                // when the user leaves does not leave the shared indicator on.
                this.ApplicationScopeProgressIndicator.End(this);
            }
        }

        protected override void NavigatedToHook()
        {
            base.NavigatedToHook();
            // ShowNetworkError is a computed property with no notification of its own, so it is
            // raised on arrival to make bindings read it again.
            this.RaisePropertyChanged("ShowNetworkError");
        }
        #endregion

        #region Private

        private async Task OnTextSearchCommand(string searchText)
        {
            // A command that arrives while this view model's load is still in progress is ignored,
            // so two searches never overlap.
            if (ApplicationScopeProgressIndicator.IsInProgress(this))
            {
                return;
            }

            if (!string.IsNullOrEmpty(searchText))
            {
                this.SearchText = searchText;
                this.recentSearches.Search(searchText);

                // Send analytics
                AnalyticsLogEvent analyticsData = new AnalyticsLogEvent
                {
                    LogLevel = LogLevel.Secondary,
                    ViewName = "GigFinderSearch",
                    EventName = "gigsearch",
                };

                analyticsData.CustomProperties.Add("params", searchText);
                this.MusicClientAnalytics.LogEvent(analyticsData);

                // The state is reset after SearchText is updated and before the new load starts.
                this.ResetState();

                if (!string.IsNullOrEmpty(searchText))
                {
                    await this.BeginLoadDataAsync();
                }
            }
        }

        #endregion
    }
}

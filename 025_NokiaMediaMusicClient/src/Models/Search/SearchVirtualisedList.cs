/*
 * Supplies a paged, virtualised list of music search results for one term and category. The base
 * is built with 25 and an optional count limit of 1000 by default. Each page fetch tags its
 * request with a new id, and the completion handler drops responses whose id is no longer pending.
 * It then sizes the container from the first page, fills items, and raises PageLoaded on the UI
 * thread. Change notifications are also marshalled to the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Nokia.Music;
using Nokia.Music.Types;
using Nokia.Utilities.Collections;
using Nokia.Utilities.Phone.Application;

namespace Nokia.Media.MusicClient.Models.Search
{
    public sealed class SearchVirtualisedList : VirtualisedListSource<SearchListItem>
    {
        private readonly IApplicationDispatcherService _dispatcher;
        private readonly IMusicClient _musicApi;
        private readonly string _searchTerm;
        private Category _searchCategory;

        /// <summary>
        /// Ids of requests still awaited, guarded by _requestLock because completions may arrive
        /// off the calling thread.
        /// </summary>
        private List<Guid> _requestIdList = new List<Guid>();
        private object _requestLock = new object();

        public SearchVirtualisedList(IMusicClient musicApi, IApplicationDispatcherService dispatcher,
            string searchTerm, int? countLimit = 1000, Category searchCategory = Category.Unknown)
            : base(25, countLimit)
        {
            if (musicApi == null)
            {
                throw new ArgumentNullException("musicApi");
            }
            _musicApi = musicApi;

            if (dispatcher == null)
            {
                throw new ArgumentNullException("dispatcher");
            }
            _dispatcher = dispatcher;

            if (searchTerm == null)
            {
                throw new ArgumentNullException("searchTerm");
            }
            _searchTerm = searchTerm;
            _searchCategory = searchCategory;
        }

        public event EventHandler<PageLoadedEventArgs> PageLoaded;

        protected override void FetchPage(int pageNumber)
        {
            // E.g. page 2 with PageSize 25 starts at item 50.
            var startIndex = pageNumber * PageSize;

            var requestId = Guid.NewGuid();

            lock (_requestLock)
            {
                _requestIdList.Add(requestId);
            }

            // Not awaited; SearchCommandCompleted runs when the task finishes.
            _musicApi.SearchAsync(_searchTerm, _searchCategory, null, null, null, startIndex, PageSize, requestId)
                .ContinueWith(SearchCommandCompleted);
        }

        protected override void NotifyCollectionChanged()
        {
            _dispatcher.UiDispatch(() =>
            {
                base.NotifyCollectionChanged();
            });
        }

        protected override void NotifyPropertyChanged(string propertyName)
        {
            _dispatcher.UiDispatch(() =>
            {
                base.NotifyPropertyChanged(propertyName);
            });
        }

        private void EmitPageLoaded(int pageNumber, Response errorResponse)
        {
            if (PageLoaded != null)
            {
                var args = new PageLoadedEventArgs {Page = pageNumber, ErrorResponse = errorResponse};
                PageLoaded(this, args);
            }
        }

        private void SearchCommandCompleted(Task<ListResponse<MusicItem>> result)
        {
            lock (_requestLock)
            {
                if (result.Result != null)
                {
                    // Remove returns false when the id is not pending, so a stale or repeated
                    // response returns here without touching the list.
                    var requestStillValid = _requestIdList.Remove(result.Result.RequestId);
                    if (!requestStillValid)
                    {
                        return;
                    }
                }
            }
            
            var response = result.Result;

            if (response.Succeeded)
            {
                // Only the response for offset 0 initialises the container, using TotalResults, or
                // 0 when that is absent.
                if (response.StartIndex == 0 && response.StartIndex.HasValue)
                {
                    var total = response.TotalResults.HasValue ? response.TotalResults.Value : 0;

                    InitialiseContainer(total, response.Succeeded);
                }
            }

            var pageNumber = 0;

            // The page number is recovered from the response: StartIndex 50 with ItemsPerPage 25
            // gives page 2. Offset 0 or missing values stay page 0.
            if (response.StartIndex != 0 && response.StartIndex.HasValue && response.ItemsPerPage.HasValue)
            {
                pageNumber = response.StartIndex.Value / response.ItemsPerPage.Value;
            }

            // The base's answer picks the failure branch below: when true the page is fetched
            // again, otherwise PageLoaded carries the failed response.
            var emitPageLoaded = PageRequestCompleted(pageNumber, response.Succeeded);

            if (response.Succeeded)
            {
                _dispatcher.UiDispatch(() =>
                {
                    // Items go in from the page's first slot, e.g. page 2 fills slots 50, 51 and
                    // onward.
                    var pageIndex = pageNumber * PageSize;
                    foreach (var item in response.Result)
                    {
                        UpdateWithRealItem(pageIndex, new SearchListItem(item));
                        pageIndex++;
                    }

                    EmitPageLoaded(pageNumber, null);
                });
            }
            else if (emitPageLoaded)
            {
                _dispatcher.UiDispatch(() =>
                {
                    FetchPage(pageNumber);
                });
            }
            else
            {
                _dispatcher.UiDispatch(() =>
                {
                    EmitPageLoaded(pageNumber, response);
                });
            }
        }
    }
}

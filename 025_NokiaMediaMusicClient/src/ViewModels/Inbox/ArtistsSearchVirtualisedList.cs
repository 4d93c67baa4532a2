/*
 * Supplies artist search results page by page to a virtualised list base class, using one search
 * text fixed at construction. Each page fetch calls the search service with an offset derived from
 * the page number, sizes the container from the first page's response, then writes the returned
 * artists into their slots on the UI thread. Change notifications from the base are also pushed
 * onto the UI thread, and optional caller callbacks mark the start and end of each fetch.
 */
using System;
using Nokia.Music;
using Nokia.Music.Private;
using Nokia.Music.Types;
using Nokia.Utilities.Collections;
using Nokia.Utilities.Phone.Application;

namespace Nokia.Media.MusicClient.ViewModels.Inbox
{
    public class ArtistsSearchVirtualisedList : VirtualisedListSource<Artist>
    {
        private readonly IApplicationDispatcherService _dispatcher;
        private readonly IMusicClientFactory _musicClientFactory;
        private readonly Action _pageLoaded;
        private readonly Action _pageLoading;
        private readonly string _searchText;

        /// <summary>
        /// 20 and 1000 are passed to the base constructor; either callback may be null, since the
        /// raise helpers check for it.
        /// </summary>
        public ArtistsSearchVirtualisedList(IMusicClientFactory musicClientFactory, IApplicationDispatcherService dispatcher, string searchText, Action pageLoading, Action pageLoaded)
            : base(20, 1000)
        {
            _musicClientFactory = musicClientFactory;
            _dispatcher = dispatcher;
            _searchText = searchText;
            _pageLoading = pageLoading;
            _pageLoaded = pageLoaded;
        }

        protected override async void FetchPage(int pageNumber)
        {
            RaisePageLoading();

            var musicClient = _musicClientFactory.Create();
            // The offset is pageNumber times PageSize: with a PageSize of 20, page 3 asks for
            // results starting at 60.
            var result = await musicClient.SearchArtistsAsync(_searchText,
                                                              (pageNumber * PageSize),
                                                              PageSize);

            // Only page 0 sets the container size; without a total from the service, this page's
            // count is used, so 7 results and no total give a size of 7. A failed first page
            // yields an empty container.
            if (pageNumber == 0 && result.Succeeded)
            {
                InitialiseContainer(result.TotalResults ?? result.Result.Count);
            }
            else if(pageNumber == 0)
            {
                InitialiseContainer(0);
            }
            PageRequestCompleted(pageNumber, result.Succeeded);
            if (result.Succeeded)
            {
                _dispatcher.UiDispatch(() =>
                                                       {
                                                           // Items fill consecutive indices from the page's
                                                           // first slot, e.g. page 2 with a size of 20 fills
                                                           // 40, 41 and onwards.
                                                           int i = pageNumber*PageSize;
                                                           foreach (Artist artist in result.Result)
                                                           {
                                                               UpdateWithRealItem(i, artist);
                                                               i++;
                                                           }
                                                       });
            }
            // Raised on success and failure alike, so the caller's loading state is cleared once
            // the awaited request returns.
            RaisePageLoaded();
        }

        protected override void NotifyCollectionChanged()
        {
            // Base notifications go through the dispatcher so bound views see them on the UI
            // thread, possibly after this method returns.
            _dispatcher.UiDispatch(() => OnNotifyCollectionChanged());
        }

        protected override void NotifyPropertyChanged(string propertyName)
        {
            _dispatcher.UiDispatch(() => OnNotifyPropertyChanged(propertyName));
        }

        private void RaisePageLoaded()
        {
            if(_pageLoaded != null)
            {
                _pageLoaded();
            }
        }

        private void RaisePageLoading()
        {
            if(_pageLoading != null)
            {
                _pageLoading();
            }
        }

        private void OnNotifyCollectionChanged()
        {
            base.NotifyCollectionChanged();
        }

        private void OnNotifyPropertyChanged(string propertyName)
        {
            base.NotifyPropertyChanged(propertyName);
        }
    }
}

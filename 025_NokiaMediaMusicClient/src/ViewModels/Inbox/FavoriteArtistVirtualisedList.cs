/*
 * Pages a signed-in user's favourite relationships into a virtualised list, in the same way as the
 * artist search list but with the current user as the source. Each fetch needs a current user from
 * the sign-in manager; with one, it requests favourites at an offset from the page number, sizes
 * the container from page 0 and writes items in on the UI thread. Public PageLoading and
 * PageLoaded events bracket each fetch, and base change notifications are marshalled to the UI
 * thread through the dispatcher.
 */
using System;
using System.Collections.Generic;
using Nokia.Media.MusicClient.Models.Account;
using Nokia.Music;
using Nokia.Music.Private;
using Nokia.Music.Private.Types.Relationships;
using Nokia.Utilities.Collections;
using Nokia.Utilities.Phone.Application;

namespace Nokia.Media.MusicClient.ViewModels.Inbox
{
    public class FavoriteArtistVirtualisedList : VirtualisedListSource<Relationship>
    {
        private IApplicationDispatcherService _dispatcher;
        private IMusicClientFactory _musicClientFactory;
        private ISignInManager _signInManager;

        /// <summary>
        /// 10 and the count limit, 1000 unless given, go to the base; each of the three services
        /// must be non-null or ArgumentNullException is thrown naming that parameter.
        /// </summary>
        public FavoriteArtistVirtualisedList(IMusicClientFactory musicClientFactory, IApplicationDispatcherService dispatcher, ISignInManager signInManager, int? countLimit = 1000)
            : base(10, countLimit)
        {
            if (musicClientFactory == null)
            {
                throw new ArgumentNullException("musicClientFactory");
            }
            _musicClientFactory = musicClientFactory;

            if(signInManager == null)
            {
                throw new ArgumentNullException("signInManager");
            }
            _signInManager = signInManager;

            if(dispatcher == null)
            {
                throw new ArgumentNullException("dispatcher");
            }
            _dispatcher = dispatcher;
        }
        
        // <summary>
        // Notification for the page load operation.
        // </summary>
        public event Action PageLoaded;

        // <summary>
        // Notification for the page load request.
        // </summary>
        public event Action PageLoading;

        protected override async void FetchPage(int pageNumber)
        {
            RaisePageLoading();
            // With no signed-in user nothing is requested, the container is not sized and
            // PageRequestCompleted is not called, yet both events still fire.
            if(_signInManager.CurrentUser != null)
            {
                var musicClient = _musicClientFactory.Create();
                    // Here the page size comes before the offset, the reverse of the search call;
                    // with a PageSize of 10, page 4 asks from offset 40.
                    var result = await musicClient.GetUserRelationshipsAsync(new List<RelationshipTypes>{RelationshipTypes.Favourite},
                                                                     PageSize,
                                                                     pageNumber * PageSize);
                    // Page 0 alone decides the size: the total when present, else the number
                    // returned, and 0 on failure.
                    if (pageNumber == 0 && result.Succeeded)
                {
                    this.InitialiseContainer(result.TotalResults ?? result.Result.Count);
                }
                else if(pageNumber == 0)
                {
                    this.InitialiseContainer(0);
                }
                PageRequestCompleted(pageNumber, result.Succeeded);

                if (result.Succeeded && result.Succeeded)
                {
                    _dispatcher.UiDispatch(() =>
                    {
                        // Relationships go into consecutive slots starting at pageNumber times
                        // PageSize.
                        int i = pageNumber*PageSize;
                        foreach (Relationship relationship in result.Result)
                        {
                            UpdateWithRealItem(i, relationship);
                            i++;
                        }
                    });
                }
            }
            RaisePageLoaded();
        }
        /// <summary>
        /// Routed through the dispatcher so UI bindings receive collection and property changes on
        /// the UI thread.
        /// </summary>
        protected override void NotifyCollectionChanged()
        {
            _dispatcher.UiDispatch(() => OnNotifyCollectionChanged());
        }

        protected override void NotifyPropertyChanged(string propertyName)
        {
            _dispatcher.UiDispatch(() => OnNotifyPropertyChanged(propertyName));
        }
        private void RaisePageLoaded()
        {
            // Handlers are optional; the null check covers the case of no subscribers.
            if(PageLoaded != null)
            {
                PageLoaded();
            }
        }

        private void RaisePageLoading()
        {
            if(PageLoading != null)
            {
                PageLoading();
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

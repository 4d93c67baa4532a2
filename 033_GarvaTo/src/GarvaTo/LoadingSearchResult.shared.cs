/*
 * Tags a SearchResult<T> as IEndlessScrollLoadingItem and passes the item, dispatcher and offline
 * flag unchanged to the base constructor.
 */
using GarvaTo.Features;
using GarvaTo.Models;
using Nokia.Music.Types;

namespace GarvaTo {
    public class LoadingSearchResult<T> : SearchResult<T>, IEndlessScrollLoadingItem where T : MusicItem
    {
        public LoadingSearchResult(T item, IDispatcher dispatcher, bool isOffline = false) : base(item, dispatcher, isOffline)
        {
        }
    }
}

/*
 * Serves items of a virtualizing vector by index, fetching each through subclass-supplied database
 * queries and keeping results in a cache sized for 2000 entries and keyed by index. Repopulating
 * or calling NotifyNoLongerInUse empties the cache, so later reads go back to the database.
 */
using System.Threading.Tasks;
using Nokia.Entertainment.Music.Client.Models.MyMusic.Database;

namespace Nokia.Entertainment.Music.Client.Models.MyMusic.Library
{
    internal abstract class ObservableMediaCollectionBase<T> : VirtualizingVectorBase<T> where T : class, IIndexed
    {
        private const int CacheSize=2000;

        private readonly LeastRecentlyUsedCache<int, T> _cache;

        protected abstract Task<T> GetItemFromDatabaseAsync(int index);
        protected abstract Task<int> GetCountFromDatabaseAsync();

        protected ObservableMediaCollectionBase()
        {
            _cache = new LeastRecentlyUsedCache<int, T>(CacheSize);
        }

        public IMyMusicDataContext MyMusicDataContext { protected get; set; }

        protected sealed override void RePopulateCore()
        {
            _cache.Clear();
        }

        protected sealed override async Task<int> GetCountAsync()
        {
            return await GetCountFromDatabaseAsync();
        }

        protected sealed override async Task<T> GetItemAsync(int index)
        {
            // Indexes at or beyond Count return null without a database query.
            if (index >= Count)
            {
                return null;
            }

            // Retrieve item from cache if it's there          
            if (_cache.Contains(index))
            {
                return _cache[index];
            }

            T item = await GetItemFromDatabaseAsync(index);

            // Checked again after the await because another call for the same index may have
            // cached it meanwhile.
            if (!_cache.Contains(index))
            {
                _cache.Add(index, item);
            }

            return item;
        }

        protected sealed override int GetIndexOf(T item)
        {
            // Uses the item's own ReadIndex rather than searching the collection.
            return item.ReadIndex;
        }

        public void NotifyNoLongerInUse()
        {
            _cache.Clear();
        }
    }
}

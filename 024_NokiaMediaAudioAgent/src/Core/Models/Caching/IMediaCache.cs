/*
 * Asynchronous cache of CacheItemBase media items, with add and inject entry points that report an
 * AddResult, reference counting with a lifespan, and cleanup by item type.
 */
namespace Nokia.Media.AudioAgent.Core.Models.Caching
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading.Tasks;

    public interface IMediaCache
    {
        Task<AddResult> Add(CacheItemBase item);

        /// <summary>
        /// Stream and filename both default to null, so an item can be injected with neither.
        /// </summary>
        Task<AddResult> Inject(CacheItemBase item, Stream stream = null, string filename = null);

        Task CleanUp<T>(ItemCacheType itemCacheType) where T : CacheItemBase;

        Task<CacheItemBase> Fetch(CacheItemBase item);

        Task<IList<CacheItemBase>> ItemsOfType(ItemCacheType itemCacheType);
        
        Task<bool> IncrementReferenceCount(CacheItemBase item, TimeSpan lifeSpan);

        Task IncrementReferenceCountAsync<T>(List<T> cacheItems) where T : CacheItemBase;

        Task CleanUpMedia();

        void RemoveCacheItem(CacheItemBase cacheItem);

        Task DecrementReferenceCount<T>(List<T> items, bool allowImmediateDeletion) where T : CacheItemBase;
    }
}

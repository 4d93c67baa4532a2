/*
 * A reference-counted disk cache keeps, for each item, a serialised metadata record under
 * MediaCache/<ItemType>/<Key> and a media file under shared/media/cache/<ItemType>/<Key>. Most
 * single-item operations run inside a SerialiserContext scope named from the item's type and key.
 * Whole-type reads and CleanUp use a scope named from the type alone, and CleanUpMedia uses the
 * root lock name. Add downloads the media from OriginUri, while Inject registers a supplied stream
 * or an existing file. The increment and decrement methods adjust ReferenceCount, and CleanUp and
 * CleanUpMedia remove unreferenced, expired or untracked files.
 */
using Nokia.Media.AudioAgent.Core.Extensions;
using Nokia.Music.Features.Extensions;
using Nokia.Utilities.Logging;
using Nokia.Utilities.Network;
using Nokia.Utilities.Serialisation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Nokia.Media.AudioAgent.Core.Models.Caching
{
    public class MediaCache : IMediaCache
    {
        private const string CacheFolder = "MediaCache";

        /// <summary>
        /// Root of the lock names passed to SerialiserContext; here it is only formatted into
        /// strings and never handed to the serialiser as a folder.
        /// </summary>
        private const string LockCacheFolder = "$mediacache";

        private const string MediaPath = "shared/media/cache";

        private readonly ISerialiser _serialiser;

        private readonly ISimpleDownload _simpleDownload;

        private readonly IDeviceNetworkInformation _networkInformation;

        public MediaCache(ISerialiser serialiser, ISimpleDownload simpleDownload, IDeviceNetworkInformation networkInformation)
        {
            _serialiser = serialiser;
            _simpleDownload = simpleDownload;
            _networkInformation = networkInformation;
        }

        /// <summary>
        /// Adds one reference to each listed item and stamps it with the current UTC time. The
        /// metadata folder comes from the first item's ItemType, so every item in the list is
        /// expected to share that type.
        /// </summary>
        public async Task IncrementReferenceCountAsync<T>(List<T> cacheItems)
           where T : CacheItemBase
        {
            if (!cacheItems.AnySafe())
            {
                return;
            }

            var type = cacheItems.First().ItemType;
            var count = 0;
            var folder = BuildFolder(type);
            foreach (var item in cacheItems)
            {
                using (SerialiserContext.OpenForWrite(BuildLockPathForItem(item)))
                {
                    // An item whose CacheUpdatedTime is later than DateTime.MinValue counts as
                    // already loaded and is updated in place; otherwise the stored record is read,
                    // and if none comes back the item is skipped and not counted.
                    var existing = item.CacheUpdatedTime > System.DateTime.MinValue ? item : await InternalFetchAsync(item).ConfigureAwait(false);

                    if (existing != null)
                    {
                        existing.ReferenceCount = existing.ReferenceCount + 1;
                        existing.CacheUpdatedTime = DateTime.UtcNow;
                        await Task.Run(() => _serialiser.Serialise(System.IO.Path.Combine(folder, existing.Key), existing)).ConfigureAwait(false);
                        count++;
                    }
                }
            }

            Logger.Info(this, "IncrementReferenceCountAsync {0} complete: {1} items refcount incremented", type, count);
        }

        /// <summary>
        /// Unlike the increment methods, this always re-reads the stored record, so the caller's
        /// copy of ReferenceCount is ignored.
        /// </summary>
        public async Task DecrementReferenceCount<T>(List<T> items, bool allowImmediateDeletion)
            where T : CacheItemBase
        {
            if (!items.AnySafe())
            {
                return;
            }

            var type = items.First().ItemType;
            var refCounted = 0;
            var deletedItems = 0;
            var folder = BuildFolder(type);
            foreach (T item in items)
            {
                using (SerialiserContext.OpenForWrite(BuildLockPathForItem(item)))
                {
                    var existingItem = await InternalFetchAsync(item).ConfigureAwait(false);
                    if (existingItem != null)
                    {
                        existingItem.ReferenceCount--;
                        // Example: a stored count of 1 drops to 0; with allowImmediateDeletion
                        // true the media and metadata are destroyed, and with false the record is
                        // saved at 0 so that CleanUp can delete it later.
                        if (existingItem.ReferenceCount >= 1 || !allowImmediateDeletion)
                        {
                            _serialiser.Serialise(System.IO.Path.Combine(folder, existingItem.Key), existingItem);
                            refCounted++;
                        }
                        else
                        {
                            // TryDestroy is used for the media file, which may already be gone,
                            // and Destroy for the metadata record.
                            _serialiser.TryDestroy(existingItem.CachedUri);
                            _serialiser.Destroy(System.IO.Path.Combine(folder, existingItem.Key));
                            deletedItems++;
                        }
                    }
                }
            }

            Logger.Info(this, "DecrementReferenceCount {0} complete: {1} items deleted, {2} items refcount decremented", type, deletedItems, refCounted);
        }

        /// <summary>
        /// Single-item variant that also replaces LifeSpan; it returns true only when a record was
        /// found or supplied and then written back.
        /// </summary>
        public async Task<bool> IncrementReferenceCount(CacheItemBase knownItem, TimeSpan lifeSpan)
        {
            using (SerialiserContext.OpenForWrite(BuildLockPathForItem(knownItem)))
            {
                // Same loaded-or-fetch test as the list variant, written as the inverse condition.
                var existing = knownItem.CacheUpdatedTime <= DateTime.MinValue ? await InternalFetchAsync(knownItem).ConfigureAwait(false) : knownItem;
                if (existing != null)
                {
                    existing.LifeSpan = lifeSpan;
                    existing.ReferenceCount = existing.ReferenceCount + 1;
                    existing.CacheUpdatedTime = DateTime.UtcNow;
                    var folder = BuildFolder(existing.ItemType);
                    await Task.Run(() => _serialiser.Serialise(System.IO.Path.Combine(folder, existing.Key), existing)).ConfigureAwait(false);
                    return true;
                }

                return false;
            }
        }

        public async Task<AddResult> Add(CacheItemBase item)
        {
            var folder = BuildFolder(item.ItemType);

            var mediaFolder = BuildMediaFolder(item.ItemType);
            // CachedUri is always reset to the shared media path before the lookup, so an injected
            // custom location is not reused here.
            item.CachedUri = System.IO.Path.Combine(mediaFolder, item.Key);
            var isExisting = false;

            using (var lockContext = SerialiserContext.OpenForWrite(BuildLockPathForItem(item)))
            {
                CacheItemBase existing = await InternalFetchAsync(item).ConfigureAwait(false);
                if (existing != null)
                {
                    // A live entry is not downloaded again: the passed item overwrites the stored
                    // record, carrying the stored count plus one.
                    if (!existing.Expired)
                    {
                        item.ReferenceCount = existing.ReferenceCount + 1;
                        await Task.Run(() => _serialiser.Serialise(System.IO.Path.Combine(folder, item.Key), item)).ConfigureAwait(false);
                        return AddResult.AlreadyInCache;
                    }

                    // An expired entry switches to the stored record, takes an extra reference and
                    // falls through to a refresh download.
                    isExisting = true;
                    item = existing;
                    item.ReferenceCount += 1;
                }

                // Going offline returns before anything is written, so the extra reference taken
                // above for an expired entry is not persisted.
                if (!_networkInformation.IsNetworkAvailable)
                {
                    return existing == null ? AddResult.DownloadFailed : AddResult.RefreshFailed;
                }
            }

            // A refresh downloads to a new GUID name so the old media stays in place until the new
            // copy arrives; a first download writes straight to CachedUri.
            var tempCachePath = isExisting ? Guid.NewGuid().ToString() : item.CachedUri;

            // The item lock has been released at this point, so the download does not hold it and
            // other calls on the same key can run meanwhile.
            var result = await _simpleDownload.DownloadItem(new Uri(item.OriginUri, UriKind.Absolute), tempCachePath).ConfigureAwait(false);

            using (var lockContext = SerialiserContext.OpenForWrite(BuildLockPathForItem(item)))
            {
                if (isExisting)
                {
                    if (result)
                    {
                        // On a successful refresh the old media is replaced by the temporary file,
                        // and only then is the record re-stamped and saved.
                        _serialiser.Destroy(item.CachedUri);
                        _serialiser.Move(tempCachePath, item.CachedUri);
                        item.CacheUpdatedTime = DateTime.UtcNow;
                        await Task.Run(() => _serialiser.Serialise(System.IO.Path.Combine(folder, item.Key), item)).ConfigureAwait(false);
                        return AddResult.Success;
                    }

                    // On a failed refresh the temporary file is removed and the old media and
                    // record are kept unchanged.
                    _serialiser.Destroy(tempCachePath);
                    return AddResult.RefreshFailed;
                }

                // A new item's metadata is written only after a successful download; on failure no
                // record is created.
                if (result)
                {
                    await Task.Run(() => _serialiser.Serialise(System.IO.Path.Combine(folder, item.Key), item)).ConfigureAwait(false);
                    return AddResult.Success;
                }

                return AddResult.DownloadFailed;
            }
        }

        /// <summary>
        /// Registers media that is already available instead of downloading it; the optional
        /// cachedUri overrides the default location under the shared media folder.
        /// </summary>
        public async Task<AddResult> Inject(CacheItemBase item, System.IO.Stream stream = null, string cachedUri = null)
        {
            var folder = BuildFolder(item.ItemType);

            using (var lockContext = SerialiserContext.OpenForWrite(BuildLockPathForItem(item)))
            {
                CacheItemBase existing = await InternalFetchAsync(item).ConfigureAwait(false);
                if (existing != null)
                {
                    // For an existing record the stream is ignored: the record gains a reference
                    // and takes its CacheUpdatedTime from the passed item.
                    existing.ReferenceCount = existing.ReferenceCount + 1;
                    existing.CacheUpdatedTime = item.CacheUpdatedTime;
                    await Task.Run(() => _serialiser.Serialise(System.IO.Path.Combine(folder, existing.Key), existing)).ConfigureAwait(false);

                    return AddResult.AlreadyInCache;
                }

                var mediaFolder = BuildMediaFolder(item.ItemType);
                item.CachedUri = string.IsNullOrEmpty(cachedUri) ? System.IO.Path.Combine(mediaFolder, item.Key) : cachedUri;
                // Without a stream, the file at CachedUri must already exist; otherwise
                // DownloadFailed is returned and no record is written.
                if (stream != null)
                {
                    _serialiser.CopyTo(stream, item.CachedUri);
                }
                else if (!_serialiser.Exists(item.CachedUri))
                {
                    return AddResult.DownloadFailed;
                }

                await Task.Run(() => _serialiser.Serialise(System.IO.Path.Combine(folder, item.Key), item)).ConfigureAwait(false);

                return AddResult.Success;
            }
        }

        /// <summary>
        /// Returns whatever Deserialize yields for the item's metadata path while holding a read
        /// lock on that item.
        /// </summary>
        public async Task<CacheItemBase> Fetch(CacheItemBase item)
        {
            using (SerialiserContext.OpenForRead(BuildLockPathForItem(item)))
            {
                return await InternalFetchAsync(item).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// The whole scan, deserialise and delete sequence runs on a thread-pool task while holding
        /// the type's lock.
        /// </summary>
        public async Task CleanUp<T>(ItemCacheType itemCacheType)
            where T : CacheItemBase
        {
            await Task.Run(() =>
            {
                using (SerialiserContext.OpenForWrite(BuildLockPathForItemType(itemCacheType)))
                {
                    var folder = BuildFolder(itemCacheType);
                    var allCacheItems = _serialiser.FilesInPath(folder, "*")
                        .Select(path => new KeyValuePair<string, T>(path, _serialiser.Deserialize<T>(path)))
                        .ToList();

                    // A record is removed when it fails to deserialise, has no references left or
                    // reports Expired.
                    var deleteItems = allCacheItems.Where(kvp => kvp.Value == null || (kvp.Value.ReferenceCount == 0 || kvp.Value.Expired)).ToList();
                    if (deleteItems.AnySafe())
                    {
                        DeleteFiles(deleteItems);
                        DeleteParentFolder(deleteItems);
                    }
                }
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Removes media files in each type's folder that no metadata record of that type points
        /// to.
        /// </summary>
        public async Task CleanUpMedia()
        {
            using (var lockContext = SerialiserContext.OpenForWrite(LockCacheFolder))
            {
                ItemCacheType[] types = System.EnumExtensions.GetValues<ItemCacheType>();

                foreach (ItemCacheType type in types)
                {
                    var mediaFolder = BuildMediaFolder(type);
                    // Matching is by file name only, so a media file is kept whenever any record
                    // of that type has a CachedUri ending in the same name.
                    var trackedItems = (await InternalItemsOfTypeAsync(type).ConfigureAwait(false)).Select(i => System.IO.Path.GetFileName(i.CachedUri));
                    var filesToDelete = _serialiser.FilesInPath(mediaFolder, "*").Where(media => !trackedItems.Contains(System.IO.Path.GetFileName(media)));
                    foreach (var file in filesToDelete)
                    {
                        _serialiser.Destroy(file);
                    }
                }
            }
        }

        /// <summary>
        /// Deletes only the metadata record, without taking a lock; the media file is left for
        /// CleanUpMedia to remove.
        /// </summary>
        public void RemoveCacheItem(CacheItemBase cacheItem)
        {
            var folder = BuildFolder(cacheItem.ItemType);
            var cachePath = System.IO.Path.Combine(folder, cacheItem.Key);
            _serialiser.TryDestroy(cachePath);
        }

        public async Task<IList<CacheItemBase>> ItemsOfType(ItemCacheType itemCacheType)
        {
            using (SerialiserContext.OpenForRead(BuildLockPathForItemType(itemCacheType)))
            {
                return await InternalItemsOfTypeAsync(itemCacheType).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Called on almost every operation; it creates the metadata folder when it is missing, so
        /// later reads and writes can assume it exists.
        /// </summary>
        private string BuildFolder(ItemCacheType itemCacheType)
        {
            var folder = System.IO.Path.Combine(CacheFolder, itemCacheType.ToString());
            _serialiser.EnsureFolderExists(folder);
            return folder;
        }

        /// <summary>
        /// Example: type Track with key "abc" gives "$mediacache\Track\abc".
        /// </summary>
        private string BuildLockPathForItem(CacheItemBase item)
        {
            return string.Format(@"{0}\{1}\{2}", LockCacheFolder, item.ItemType, item.Key);
        }

        private string BuildLockPathForItemType(ItemCacheType itemType)
        {
            return string.Format(@"{0}\{1}", LockCacheFolder, itemType);
        }

        private string BuildMediaFolder(ItemCacheType itemType)
        {
            _serialiser.EnsureSharedMediaFolderExists();
            var folder = System.IO.Path.Combine(MediaPath, itemType.ToString());
            _serialiser.EnsureFolderExists(folder);
            return folder;
        }

        /// <summary>
        /// For a readable record, the metadata is destroyed only after its media file is confirmed
        /// gone, so a media file that fails to delete keeps its record for a later pass. An
        /// unreadable record has its metadata path destroyed directly.
        /// </summary>
        private void DeleteFiles<T>(List<KeyValuePair<string, T>> deleteItems)
            where T : CacheItemBase
        {
            foreach (var file in deleteItems)
            {
                // Delete media file.
                if (file.Value != null && !string.IsNullOrEmpty(file.Value.CachedUri))
                {
                    _serialiser.Destroy(file.Value.CachedUri);
                    if (!_serialiser.Exists(file.Value.CachedUri))
                    {
                        _serialiser.Destroy(file.Key);
                    }
                }
                else if (file.Key != null)
                {
                    _serialiser.Destroy(file.Key);
                }
            }
        }

        /// <summary>
        /// Only the directory of the first readable record's CachedUri is checked, and it is
        /// removed only when it holds no files.
        /// </summary>
        private void DeleteParentFolder<T>(List<KeyValuePair<string, T>> deleteItems)
            where T : CacheItemBase
        {
            if (deleteItems.Any(item => item.Value != null))
            {
                var first = deleteItems.First(item => item.Value != null);

                // Delete empty parent folder.
                string parentFolder = System.IO.Path.GetDirectoryName(first.Value.CachedUri);
                if (!string.IsNullOrEmpty(parentFolder) && !_serialiser.FilesInPath(parentFolder, "*").Any())
                {
                    _serialiser.DestroyFolder(parentFolder);
                }
            }
        }

        /// <summary>
        /// Takes no lock itself; every caller wraps it in a SerialiserContext scope for the item.
        /// </summary>
        private async Task<CacheItemBase> InternalFetchAsync(CacheItemBase item)
        {
            return await Task.Run(() =>
            {
                var folder = BuildFolder(item.ItemType);
                var itemMetadataFolder = System.IO.Path.Combine(folder, item.Key);
                return _serialiser.Deserialize<CacheItemBase>(itemMetadataFolder);
            }).ConfigureAwait(false);
        }

        private async Task<IList<CacheItemBase>> InternalItemsOfTypeAsync(ItemCacheType itemCacheType)
        {
            return await Task.Run(() =>
                    {
                        var folder = BuildFolder(itemCacheType);
                        var categoryFiles = _serialiser.FilesInPath(folder, "*").ToArray();
                        // Records that fail to deserialise or whose ItemType differs from the
                        // requested type are dropped, so an empty folder yields an empty list.
                        var fetchedItems = categoryFiles.AnySafe()
                            ? categoryFiles.Select(item => _serialiser.Deserialize<CacheItemBase>(item)).Where(item => item != null && item.ItemType == itemCacheType).ToList()
                            : new List<CacheItemBase>();
                        return fetchedItems;
                    }).ConfigureAwait(false);
        }
    }
}

using Nokia.Media.AudioAgent.Core;
using Nokia.Music.Features.Extensions;
using Nokia.Media.AudioAgent.Core.Extensions;
using Nokia.Media.AudioAgent.Core.Models.Caching;
using Nokia.Media.AudioAgent.Core.Models.Radio;
using Nokia.Media.MusicClient.Translations;
using Nokia.Music.Private.Commands;
using Nokia.Music.Types;
using Nokia.Utilities.Logging;
using Nokia.Utilities.Phone;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Nokia.Media.MusicClient.Models.Radio.Offline
{
    public sealed partial class OfflineRadioModel : OfflineCore, IOfflineRadio
    {
        #region Helpers

        /// <summary>
        /// Adds one cache reference per track for both the audio file and its packshot image. Each
        /// call must be paired with DecrementCacheReferencesAsync on the same product list, or the items
        /// stay pinned in the cache.
        /// </summary>
        private async Task IncrementCacheReferencesAsync(IList<Product> radioTrackProducts)
        {
            // A null or empty list only logs a warning and returns, so no partial reference is
            // taken.
            if (radioTrackProducts == null || !radioTrackProducts.AnySafe())
            {
                Logger.Warning(this, "Mix contains no tracks - cannot increment cache references");
                return;
            }

            // The cache quality must match the one used on decrement: a track with a
            // HighQualitySource is counted as High, otherwise Normal.
            Func<Product, TrackCacheItem> toTrackCacheItem = track => new TrackCacheItem(
                    TimeSpan.Zero,
                    null,
                    track.Id,
                    track.HighQualitySource != null ? SoundQuality.High : SoundQuality.Normal);

            var trackCacheItems = radioTrackProducts.Select(toTrackCacheItem).ToList();

            await MediaCache.IncrementReferenceCountAsync(trackCacheItems).ConfigureAwait(false);

            Func<Product, PackshotImageCacheItem> toPackshotImageCacheItem = track => new PackshotImageCacheItem(
                    TimeSpan.Zero,
                    null,
                    track.Id);

            var imageCacheItems = radioTrackProducts.Select(toPackshotImageCacheItem).ToList();

            // Images are counted only after the track references succeed; if the track call
            // throws, no image references are added.
            await MediaCache.IncrementReferenceCountAsync(imageCacheItems).ConfigureAwait(false);
        }

        /// <summary>
        /// Releases the references taken by IncrementCacheReferencesAsync. immediateDeletion is passed
        /// through to the cache for both tracks and images.
        /// </summary>
        private async Task DecrementCacheReferencesAsync(IList<Product> radioTrackProducts, bool immediateDeletion = false)
        {
            if (radioTrackProducts == null || !radioTrackProducts.AnySafe())
            {
                Logger.Warning(this, "Mix contains no tracks - cannot decrement cache references");
                return;
            }

            // This must build the same keys as the increment path (id plus quality), so a track
            // whose HighQualitySource changed in between would release a different entry.
            Func<Product, TrackCacheItem> toTrackCacheItem = track => new TrackCacheItem(
                    TimeSpan.Zero,
                    null,
                    track.Id,
                    track.HighQualitySource != null ? SoundQuality.High : SoundQuality.Normal);

            var trackCacheItems = radioTrackProducts.Select(toTrackCacheItem).ToList();

            await MediaCache.DecrementReferenceCount(trackCacheItems, immediateDeletion).ConfigureAwait(false);

            Func<Product, PackshotImageCacheItem> toPackshotImageCacheItem = track => new PackshotImageCacheItem(
                    TimeSpan.Zero,
                    null,
                    track.Id);

            var imageCacheItems = radioTrackProducts.Select(toPackshotImageCacheItem).ToList();

            await MediaCache.DecrementReferenceCount(imageCacheItems, immediateDeletion).ConfigureAwait(false);
        }

        /// <summary>
        /// All conditions where this can fail should cause the user to be notified as this is a deep problem.
        /// </summary>
        /// <returns>Returns whether radio info update was successful</returns>
        private async Task<bool> TryPersistingOfflineMixDataAsync(bool statusOk, Func<Task> offlineTask)
        {
            // When statusOk is false, offlineTask is never run and false is returned straight
            // away.
            if (statusOk)
            {
                // The work runs through the UI dispatcher because the failure path shows a message
                // box.
                await this._applicationDispatcher.UiDispatchAsync(async () =>
                {
                    await this._network.PerformOnlineOperationAsync(offlineTask, async () =>
                    {
                        this.MessageBox.BeginShow(Resource.NetworkUnavailableErrorTitle, Resource.NetworkUnavailableErrorText, new[] { Resource.MessageBoxOkButton });
                    }).ConfigureAwait(false);
                });
            }

            // The result reflects only the caller's status, not whether offlineTask succeeded or
            // the network was reachable.
            return statusOk;
        }

        #endregion Helpers
    }
}

/*
 * Builds and updates lists of ProductWrapper view items. Wrap creates the wrappers and marks those
 * whose ids are in the offline list. HighlightPlayingItem moves the playing flag to the item with
 * a given id. UpdateDownloadingProducts syncs each wrapper's download status with the set of items
 * currently downloading.
 */
using GarvaTo.Features.Extensions;
using GarvaTo.Features.Library.Types;
using GarvaTo.Features.Mixes;
using GarvaTo.Features.Utilities.Logging;
using Nokia.Music.Types;
using System.Collections.Generic;
using System.Linq;

namespace GarvaTo.Features
{
    public static class ProductListExtensions
    {
        public static List<ProductWrapper> Wrap(this IList<Product> products, Product parent, IDispatcher dispatcher, string[] offlineSongIds)
        {
            if (products == null)
            {
                // A null product list gives an empty list, and a null offlineSongIds marks nothing
                // as offline.
                return new List<ProductWrapper>();
            }
            return products.Select(p => new ProductWrapper(p, parent, dispatcher, offlineSongIds != null && offlineSongIds.Contains(p.Id))).ToList();
        }

        public static void HighlightPlayingItem(this IList<ProductWrapper> products, string playingItemId)
        {
            if (products.AnySafe())
            {
                // Only the first other item still flagged as playing is cleared. If playingItemId
                // matches no item, that item is still cleared and no item is flagged.
                var prev = products.FirstOrDefault(x => x.Details.Id != playingItemId && x.IsPlaying == true);

                if (prev != null)
                {
                    prev.IsPlaying = false;
                }

                var product = products.FirstOrDefault(x => x.Details.Id == playingItemId);

                if (product != null)
                {
                    product.IsPlaying = true;
                }
            }
        }

        public static void UpdateDownloadingProducts(this IList<ProductWrapper> products, ILibraryItem[] downloadingItems)
        {
            if (products.AnySafe())
            {
                // The ids go into a set so that each wrapper's membership check is a single
                // lookup.
                var downloadingItemIds = new System.Collections.Generic.HashSet<string>(downloadingItems.Select(x => x.Id));
                // Idle wrappers whose id is in the set become Pending with zero progress. ToArray
                // snapshots the matches before any property is changed.
                foreach (var wrapper in products.Where(r => r.DownloadStatus == Download.DownloadStatus.None).Where(x => downloadingItemIds.Contains(x.Details.Id)).ToArray())
                {
                    Logger.Debug("ProductListExtensions", "Item '{0}' already downloading", wrapper.Details.Name);
                    wrapper.DownloadStatus = Download.DownloadStatus.Pending;
                    wrapper.DownloadProgress = 0;
                }
                // Wrappers that are neither idle nor Complete and whose id has left the set return
                // to None with zero progress. Complete items keep their status even when absent
                // from the set.
                foreach (var wrapper in products.Where(r => r.DownloadStatus != Download.DownloadStatus.None && r.DownloadStatus != Download.DownloadStatus.Complete).Where(x => !downloadingItemIds.Contains(x.Details.Id)).ToArray())
                {
                    Logger.Debug("ProductListExtensions", "Item '{0}' no longer downloading, resetting status", wrapper.Details.Name);
                    wrapper.DownloadStatus = Download.DownloadStatus.None;
                    wrapper.DownloadProgress = 0;
                }
            }
        }
    }
}

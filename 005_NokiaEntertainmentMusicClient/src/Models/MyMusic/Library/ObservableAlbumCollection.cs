/*
 * Gives a list of albums of type T that is read from the database: the count and the album at each
 * index come from MyMusicDataContext queries, and the base class fetches items by index. Activate
 * reads an album's songs. FindGroupIndexCard binary-searches the list with a new TComparer, so it
 * depends on the database order matching that comparer's order.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Nokia.Entertainment.Music.Client.Models.MyMusic.Comparison;
using Nokia.Entertainment.Music.Client.Models.MyMusic.Database;
using Nokia.Music.Features.Extensions;
using Nokia.Music.Features.Utilities;

namespace Nokia.Entertainment.Music.Client.Models.MyMusic.Library
{
    /// <summary>
    ///     Holds a collection of albums
    /// </summary>
    internal sealed class ObservableAlbumCollection<T, TComparer> : ObservableMediaCollectionBase<T>
        where T : MyMusicAlbumBase, new()
        where TComparer : IMyMusicComparer, new()
    {
        #region Overrides

        /// <summary>
        ///     Gets the Album count from the database.
        /// </summary>
        protected override async Task<int> GetCountFromDatabaseAsync()
        {
            return await MyMusicDataContext.ReadAlbumsCountAsync<T>().ConfigureAwait(false);
        }

        /// <summary>
        /// Gets at item from the database using the specified index to retrieve.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>Albums or null </returns>
        protected override async Task<T> GetItemFromDatabaseAsync(int index)
        {
            return await MyMusicDataContext.ReadAlbumAtAsync<T>(index).ConfigureAwait(false);
        }

        #endregion

        public async Task Activate(T item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            await MyMusicDataContext.ReadAlbumSongsAsync((MyMusicAlbumBase)item, true).ConfigureAwait(false);
        }

        public async Task<T> FindGroupIndexCard(IMyMusicComparable key)
        {

            TComparer comparer = new TComparer();

            int lowerCount = 0;
            // On an empty collection upperCount is -1, so the loop never runs and null is
            // returned.
            int upperCount = Count - 1;

            while (upperCount >= lowerCount)
            {
                // Example: with Count 10, lower 0 and upper 9 give pivot 4; if item 4 sorts before
                // the key, lower becomes 5.
                int pivot = (lowerCount + upperCount) / 2;

                // Each probe awaits one item read, so a search costs about log2(Count)+1 reads.
                T pivotItem = await GetItemAsync(pivot).ConfigureAwait(false);

                int compareResult = comparer.Compare(pivotItem, key);
                if (compareResult == 0)
                {
                    return pivotItem;
                }
                if (compareResult < 0)
                {
                    lowerCount = pivot + 1;
                }
                else
                {
                    upperCount = pivot - 1;
                }
            }
            // Reached when no item compares equal to the key.
            return null;
        }
    }
}

/*
 * Keeps a bounded most-recent list with the wanted item at its head. A match already first is left
 * alone, a match further down is moved to index 0, and otherwise the factory's new item is
 * inserted at index 0.
 */
using System.Collections.ObjectModel;
using System.Linq;

namespace System.Collections.ObjectModel
{
    internal static class ObservableCollectionExtensions
    {
        public static void QueueFirstPlaceInsert<T>(this ObservableCollection<T> collection, Func<T, bool> matchPredicate, int maxItems, Func<T> createNewPredicate, bool hasPlaceholder) where T : class
        {
            if (maxItems <= 0)
            {
                throw new ArgumentOutOfRangeException(nameof(maxItems));
            }

            var first = collection.FirstOrDefault();
            if (first != null)
            {
                // first item is already matching, return
                if (matchPredicate(first))
                {
                    return;
                }

                // search the entire collection
                var existing = collection.FirstOrDefault(matchPredicate);
                if (existing != null)
                {
                    collection.Remove(existing);
                    collection.Insert(0, existing);
                    return;
                }

                // only remove one last item (which may be a placeholder)
                var maxCount = hasPlaceholder ? maxItems + 1 : maxItems;
                // Trimming happens only when the count equals the limit exactly. With maxItems 3
                // and a placeholder, [A,B,C,P] has four items, index 2 drops C, and the insert
                // gives [N,A,B,P]; without one, [A,B,C] loses C.
                if (collection.Count == maxCount)
                {
                    var index = collection.Count - (hasPlaceholder ? 2 : 1);
                    collection.RemoveAt(index);
                }
            }

            collection.Insert(0, createNewPredicate());
        }
    }
}

using System.Collections.Generic;
using System.Linq;

namespace Nokia.Media.MusicClient
{
    public static class CollectionExtensions
    {
        /// <summary>
        /// Replaces the collection's content with the given items, keeping the same collection instance (so bound
        /// lists see the change).
        /// </summary>
        public static void ReplaceWith<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            var newItems = items == null ? new List<T>() : items.ToList();
            collection.Clear();
            foreach (var item in newItems)
            {
                collection.Add(item);
            }
        }
    }
}

/*
 * List helpers that accept null: IsNullOrEmpty treats a null list as empty, and SafeGetItem
 * returns default(T) rather than indexing a null or too-short list.
 */
using System.Collections.Generic;
using System.Linq;

namespace GarvaTo.Features.Utilities.Collections
{
    public static class List_T_Extention
    {
        public static bool IsNullOrEmpty<T>(this IList<T> collection)
        {
            return (collection == null) || (collection.Count() == 0);
        }

        public static T SafeGetItem<T>(this IList<T> collection, int position)
        {
            return (collection != null && collection.Count > position) ? collection[position] : default(T);
        }
    }
}

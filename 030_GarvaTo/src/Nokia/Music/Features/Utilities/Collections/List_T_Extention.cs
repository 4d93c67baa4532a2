/*
 * Provides a list extension that returns true when the list is null or has no items.
 */
using System.Collections.Generic;

namespace Nokia.Music.Features.Utilities.Collections
{
    public static class List_T_Extention
    {
        // checks the Collection for null and Count == 0
        public static bool IsNullOrEmpty<T>(this IList<T> collection)
        {
            // Checked first because an extension call can arrive here with a null receiver.
            if (collection == null)
            {
                return true;
            }

            return (collection.Count == 0);
        }
    }
}

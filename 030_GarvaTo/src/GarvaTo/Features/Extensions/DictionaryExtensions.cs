using System.Collections.Generic;

namespace GarvaTo.Features.Extensions
{
    public static class DictionaryExtensions
    {
        /// <summary>
        /// Whether both dictionaries hold the same keys with equal values; two nulls are equal, a
        /// null and a non-null are not.
        /// </summary>
        public static bool DictionaryEqual<TKey, TValue>(this IDictionary<TKey, TValue> first, IDictionary<TKey, TValue> second)
        {
            if (ReferenceEquals(first, second))
            {
                return true;
            }

            if (first == null || second == null || first.Count != second.Count)
            {
                return false;
            }

            var comparer = EqualityComparer<TValue>.Default;
            foreach (KeyValuePair<TKey, TValue> pair in first)
            {
                TValue other;
                if (!second.TryGetValue(pair.Key, out other) || !comparer.Equals(pair.Value, other))
                {
                    return false;
                }
            }

            return true;
        }
    }
}

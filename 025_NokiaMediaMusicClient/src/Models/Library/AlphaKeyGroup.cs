/*
 * Sorts items into lettered groups using the phone's locale grouping. The private CreateGroups
 * builds one empty group for each group display name. The public CreateGroups then puts each item
 * into the group whose index matches the item's key, and can sort each group by that key. Two
 * groups are equal when their keys and their item sequences both match, while the hash uses the
 * key alone. HasItems must be set before it is read.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Microsoft.Phone.Globalization;

namespace Nokia.Media.MusicClient.Models.Library
{
    public class AlphaKeyGroup<T> : List<T>
    {
        private const string GlobeGroupKey = "🌐";

        private bool? hasItems;

        public AlphaKeyGroup(string key)
        {
            Key = key;
        }

        /// <summary>
        /// Sets hasItems here, so HasItems can be read without counting the items again.
        /// </summary>
        internal AlphaKeyGroup(string key, IEnumerable<T> items, bool hasItems)
        {
            Key = key;
            AddRange(items);
            this.hasItems = hasItems;
        }

        public delegate string GetKeyDelegate(T item);

        public string Key { get; private set; }

        /// <summary>
        /// Only the internal constructor or the setter gives this a value; a group made with the
        /// public constructor throws here until the setter is called.
        /// </summary>
        internal bool HasItems
        {
            get
            {
                if (!hasItems.HasValue)
                {
                    throw new InvalidOperationException("HasItems should be explicitly set to allow lazy evaluation.");
                }

                return hasItems.Value;
            }

            set
            {
                hasItems = value;
            }
        }

        public static List<AlphaKeyGroup<T>> CreateGroups(IEnumerable<T> items, CultureInfo ci, GetKeyDelegate getKey, bool sort)
        {
            var sortedLocaleGrouping = new SortedLocaleGrouping(ci);
            var list = CreateGroups(sortedLocaleGrouping);
            var listCount = list.Count;
            foreach (var item in items)
            {
                string key = getKey(item);
                int groupIndex;
                // A null or empty key always goes into the first group.
                if (string.IsNullOrEmpty(key))
                {
                    groupIndex = 0;
                }
                else
                {
                    groupIndex = sortedLocaleGrouping.GetGroupIndex(key);
                }

                // An index outside the list drops the item, so it ends up in no group.
                if (groupIndex >= 0 && groupIndex < listCount)
                {
                    list[groupIndex].Add(item);
                }
            }

            if (sort)
            {
                foreach (var alphaKeyGroup in list)
                {
                    // Compares by key under the given culture, calling getKey on both items in
                    // each comparison.
                    alphaKeyGroup.Sort((c0, c1) => ci.CompareInfo.Compare(getKey(c0), getKey(c1)));
                }
            }

            return list;
        }

        public static bool operator ==(AlphaKeyGroup<T> left, AlphaKeyGroup<T> right)
        {
            // The static object.Equals handles null on either side and then calls the virtual
            // Equals below.
            return Equals(left, right);
        }

        public static bool operator !=(AlphaKeyGroup<T> left, AlphaKeyGroup<T> right)
        {
            return !Equals(left, right);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((AlphaKeyGroup<T>)obj);
        }

        public override int GetHashCode()
        {
            // Equal groups always share a key, so hashing only the key stays consistent with
            // Equals.
            return Key != null ? Key.GetHashCode() : 0;
        }

        protected bool Equals(AlphaKeyGroup<T> other)
        {
            return string.Equals(Key, other.Key) && this.SequenceEqual(other);
        }

        private static List<AlphaKeyGroup<T>> CreateGroups(SortedLocaleGrouping slg)
        {
            return slg.GroupDisplayNames.Select(delegate(string key)
                {
                    // The "..." display name becomes the globe key.
                    if (key == "...")
                    {
                        return new AlphaKeyGroup<T>(GlobeGroupKey);
                    }

                    return new AlphaKeyGroup<T>(key);
                }).ToList();
        }
    }
}

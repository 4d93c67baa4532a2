/*
 * Groups artists the same way albums are grouped: 26 prebuilt groups for a to z, new groups for
 * any other key, and a result ordered by key.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Nokia.Media.MusicClient.Models.Library
{
    /// <summary>
    /// Contains a set of extension methods for artist collections.
    /// </summary>
    public static class ArtistCollectionExtensions
    {
        /// <summary>
        /// Groups a list of <see cref="IArtist"/>s to <see cref="AlphaKeyGroup{T}"/>s.
        /// </summary>
        /// <param name="collection">The <see cref="IArtist"/> collection to group.</param>
        /// <returns>The grouped collection.</returns>
        public static IList<AlphaKeyGroup<IArtist>> Group(this IList<IArtist> collection)
        {
            var lookup = new List<AlphaKeyGroup<IArtist>>();

            lookup.AddRange(
                Constants.AlphabetChars.Select(
                    aChar => new AlphaKeyGroup<IArtist>(
                        aChar.ToString(CultureInfo.InvariantCulture), new List<IArtist>(), false)));

            AlphaKeyGroup<IArtist> lastGroup = null;

            foreach (var artist in collection)
            {
                var key = CollectionExtensionsHelper.GetGroupKey(artist.Name);

                // The list is searched only when the key changes from the previous artist. For
                // example, "Abba" and "Adele" both give "a", so the second reuses the group found
                // for the first.
                if (lastGroup == null || !string.Equals(lastGroup.Key, key))
                {
                    lastGroup = lookup.Where(aGroup => aGroup.Key == key).FirstOrDefault();
                }

                if (lastGroup != null)
                {
                    lastGroup.Add(artist);
                    // Marks a prebuilt letter group as non-empty, since those groups start with
                    // HasItems false.
                    lastGroup.HasItems = true;
                }
                else
                {
                    // lastGroup stays null after this branch, so a later artist with the same key
                    // searches again and finds this new group. For example, "2Pac" and then "50
                    // Cent" both give "#": the first creates the group and the second joins it.
                    var group = new AlphaKeyGroup<IArtist>(key, new List<IArtist> { artist }, true);

                    lookup.Add(group);
                }
            }

            if (lookup.Count == Constants.AlphabetCharCount)
            {
                return lookup;
            }

            return lookup.OrderBy(g => g.Key).ToList();
        }
    }
}

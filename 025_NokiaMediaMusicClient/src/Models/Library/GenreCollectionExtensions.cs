/*
 * Sorts genres into letter groups, one per character in Constants.AlphabetChars, keyed by
 * CollectionExtensionsHelper.GetGroupKey of each genre's name. Every alphabet group is created up
 * front and kept even when empty. A genre whose key matches no prepared group gets a new group
 * appended.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Nokia.Media.MusicClient.Models.Library
{
    public static class GenreCollectionExtensions
    {
        public static IList<AlphaKeyGroup<IGenre>> Group(this IList<IGenre> collection)
        {
            var groupedCollection = new List<AlphaKeyGroup<IGenre>>();
            // Each group starts empty with HasItems false, so the result always holds every
            // alphabet key.
            groupedCollection.AddRange(Constants.AlphabetChars.Select(aChar => new AlphaKeyGroup<IGenre>(aChar.ToString(CultureInfo.InvariantCulture), new List<IGenre>(), false)));

            AlphaKeyGroup<IGenre> lastGroup = null;
            foreach (var genre in collection)
            {
                var key = CollectionExtensionsHelper.GetGroupKey(genre.Name);
                // The last matched group is reused while keys repeat, so a list sorted by name
                // costs one lookup per key change rather than one per genre.
                if (lastGroup == null || !string.Equals(lastGroup.Key, key))
                {
                    lastGroup = groupedCollection.Where(aGroup => aGroup.Key == key).FirstOrDefault();
                }

                if (lastGroup != null)
                {
                    lastGroup.Add(genre);
                    lastGroup.HasItems = true;
                }
                else
                {
                    // This group is created with HasItems true because it already holds its genre;
                    // later genres with the same key find it through the lookup.
                    var newGroup = new AlphaKeyGroup<IGenre>(key, new List<IGenre>() { genre }, true);
                    groupedCollection.Add(newGroup);
                }
            }

            // Make sure (# & 0 - 9) is the first group. Also, if for some odd reason the count doesn't match, just sort the list so that we don't get a crash
            if (groupedCollection.Count != Constants.AlphabetCharCount)
            {
                // Keys are compared with the default string comparer when sorting.
                return groupedCollection.OrderBy(g => g.Key).ToList();
            }

            return groupedCollection;
        }
    }
}

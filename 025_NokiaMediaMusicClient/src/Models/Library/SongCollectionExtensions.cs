/*
 * Groups songs into alphabetic buckets for a jump-list style view. It first seeds one empty group
 * for each entry in Constants.AlphabetChars. It then walks the songs in their given order and
 * takes each key from the song name through CollectionExtensionsHelper.GetGroupKey. Keys with no
 * seeded group get groups of their own, and the list is sorted by key only in that case.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Nokia.Utilities;

namespace Nokia.Media.MusicClient.Models.Library
{
    public static class SongCollectionExtensions
    {
        public static IList<AlphaKeyGroup<ISong>> Group(this IList<ISong> collection)
        {
            var helper = new List<AlphaKeyGroup<ISong>>();
            helper.AddRange(Constants.AlphabetChars.Select(aChar => new AlphaKeyGroup<ISong>(aChar.ToString(CultureInfo.InvariantCulture),
                                                                                             new List<ISong>(),
                                                                                             false)));

            AlphaKeyGroup<ISong> group = null;

            foreach (var song in collection)
            {
                string groupKey = CollectionExtensionsHelper.GetGroupKey(song.Name);
                // The last matched group is reused while consecutive songs share a key, so an
                // input already ordered by name searches the list once per key change rather than
                // once per song.
                if (group == null || !string.Equals(group.Key, groupKey))
                {
                    group = helper.Where(aGroup => aGroup.Key == groupKey)
                                  .FirstOrDefault();
                }

                if (group != null)
                {
                    group.Add(song);
                    // Seeded groups start with HasItems false, so this marks a letter as
                    // populated; groups created below get true at construction.
                    group.HasItems = true;
                }
                else
                {
                    // The new group is not assigned to group, but it is in helper, so the next
                    // song with this key finds it through the search above.
                    var newGroup = new AlphaKeyGroup<ISong>(groupKey, new List<ISong>
                        {
                            song
                        }, true);
                    helper.Add(newGroup);
                }
            }

            // When the count equals Constants.AlphabetCharCount, the seeded order is returned
            // unsorted.
            return helper.Count != Constants.AlphabetCharCount ? helper.OrderBy(g => g.Key).ToList() : helper;
        }
    }
}

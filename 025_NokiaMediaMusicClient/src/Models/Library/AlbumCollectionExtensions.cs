/*
 * Sorts albums into alphabet groups keyed by the lowercase first letter of the name. Group first
 * creates 26 empty groups for a to z and then adds each album to the group for its key. A key
 * outside a to z, such as "#" or an accented letter, gets an extra group that is created already
 * marked as having items. The last group found is reused while consecutive albums share a key, so
 * name-sorted input needs fewer searches.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Nokia.Media.MusicClient.Models.Library
{
    public static class AlbumCollectionExtensions
    {
        public static IList<AlphaKeyGroup<IAlbum>> Group(this IList<IAlbum> collection)
        {
            var lookup = new List<AlphaKeyGroup<IAlbum>>();

            lookup.AddRange(
                Constants.AlphabetChars.Select(
                    aChar => new AlphaKeyGroup<IAlbum>(
                        aChar.ToString(CultureInfo.InvariantCulture), new List<IAlbum>(), false)));

            AlphaKeyGroup<IAlbum> lastGroup = null;

            foreach (var album in collection)
            {
                var key = CollectionExtensionsHelper.GetGroupKey(album.Name);

                if (lastGroup == null || !string.Equals(lastGroup.Key, key))
                {
                    lastGroup = lookup.Where(aGroup => aGroup.Key == key).FirstOrDefault();
                }

                if (lastGroup != null)
                {
                    lastGroup.Add(album);
                    lastGroup.HasItems = true;
                }
                else
                {
                    var group = new AlphaKeyGroup<IAlbum>(key, new List<IAlbum> { album }, true);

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

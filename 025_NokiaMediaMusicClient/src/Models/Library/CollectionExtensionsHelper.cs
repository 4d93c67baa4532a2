/*
 * Gives a name's group key: its lowercased first letter, or "#" when the name is null, empty or
 * starts with a non-letter, so "Abba" gives "a".
 */
using System.Globalization;

namespace Nokia.Media.MusicClient.Models.Library
{
    internal static class CollectionExtensionsHelper
    {
        public static string GetGroupKey(string itemName)
        {
            var first = string.IsNullOrEmpty(itemName) || !char.IsLetter(itemName[0]) ? '#' : itemName[0];

            return first.ToString(CultureInfo.InvariantCulture).ToLower();
        }
    }
}

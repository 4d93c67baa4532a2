/*
 * Builds a radio title from an artist list. One name is used as is, and two or three names go into
 * the localised two- or three-artist format strings. A null list, an empty list or four or more
 * names give an empty string.
 */
using System.Collections.Generic;
using System.Linq;

namespace Nokia.Media.MusicClient.Converters
{
    public class ArtistListToTitleConverter
    {
        public static string ArtistListToLocalisedString(IList<string> artistList)
        {
            var localisedString = string.Empty;
            if (null != artistList)
            {
                // For example, ["A", "B"] gives ArtistRadioTitle2Artists formatted with "A" and
                // "B" as its two arguments.
                switch (artistList.Count())
                {
                    case 1:
                        localisedString = artistList[0];
                        break;
                    case 2:
                        localisedString = string.Format(Nokia.Media.MusicClient.Translations.Resource.ArtistRadioTitle2Artists, artistList[0], artistList[1]);
                        break;
                    case 3:
                        localisedString = string.Format(Nokia.Media.MusicClient.Translations.Resource.ArtistRadioTitle3Artists, artistList[0], artistList[1], artistList[2]);
                        break;
                }
            }
            return localisedString;
        }
    }
}

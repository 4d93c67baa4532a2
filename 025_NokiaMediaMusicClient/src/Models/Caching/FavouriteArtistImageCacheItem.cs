/*
 * Subclass of ArtistImageCacheItem that adds no members beyond a parameterless constructor.
 */
using Nokia.Media.AudioAgent.Core.Models.Caching;
using Nokia.Music;

namespace Nokia.Media.MusicClient.Models.Caching
{
    public class FavouriteArtistImageCacheItem : ArtistImageCacheItem
    {
        public FavouriteArtistImageCacheItem()
        {

        }
    }
}

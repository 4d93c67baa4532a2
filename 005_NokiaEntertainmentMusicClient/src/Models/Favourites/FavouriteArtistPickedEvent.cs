using Nokia.Entertainment.Music.Client.Models.Search;

namespace Nokia.Entertainment.Music.Client.Models.Favourites
{
    /// <summary>
    /// Published when the user picks an artist in the artist picker to add to the favourites.
    /// </summary>
    internal sealed class FavouriteArtistPickedEvent
    {
        public FavouriteArtistPickedEvent(SelectableArtist artist)
        {
            Artist = artist;
        }

        public SelectableArtist Artist { get; private set; }
    }
}

/*
 * Declares per-artist favourite state, where Initialise binds an artist id and name,
 * IsInitialisedFor checks that binding and the toggle is an async command.
 */
using Nokia.Music.Features.Utilities.DelegateCommand;

namespace Nokia.Music.Features.Favourites
{
    public interface IFavouriteUpdater
    {
        DelegateCommandAsync ToggleFavouriteCommand { get; }
        bool FavouriteActionInProgress { get; set; }
        bool IsFavourited { get; }
        FavouriteType FavouriteType { get; set; }
        string ArtistId { get; }
        string ArtistName { get; }
        void Initialise(string artistId, string artistName);
        bool IsInitialisedFor(string artistId, string artistName);
        void Clear();
    }
}

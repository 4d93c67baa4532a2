/*
 * Stages of a background favourites update: none, updating, finished.
 */
namespace Nokia.Music.Features.Favourites
{
    public enum FavouriteBackgroundUpdateStatusEnum
    {
        None,
        Updating,
        Finished
    }
}

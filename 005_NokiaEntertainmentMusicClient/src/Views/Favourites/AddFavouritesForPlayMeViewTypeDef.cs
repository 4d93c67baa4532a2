/*
 * Closes MusicPageBase over AddFavouritesForPlayMeViewModel, giving the page a non-generic base
 * type.
 */
using Nokia.Entertainment.Music.Client.ViewModels.Favourites;

namespace Nokia.Entertainment.Music.Client.Views.Favourites
{
    internal abstract class AddFavouritesForPlayMeViewTypeDef : MusicPageBase<AddFavouritesForPlayMeViewModel>
    {
    }
}

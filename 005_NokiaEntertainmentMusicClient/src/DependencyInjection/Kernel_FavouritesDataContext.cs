/*
 * Exposes the shared MyMusicDataContext as IFavouritesDataContext. It is the object
 * Concrete_MyMusicDataContext caches, which Kernel_LocalMusicDataContext and
 * Kernel_MyMusicDataContext also serve.
 */
#pragma warning disable CS1591

using Nokia.Entertainment.Music.Client.Models.Application;
using Nokia.Entertainment.Music.Client.Models.Favourites.Database;
using Nokia.Entertainment.Music.Client.Models.MyMusic.Database;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
    [CoverageExclude]
    internal static class Kernel_FavouritesDataContext
    {
        private static IFavouritesDataContext _FavouritesDataContext;

        internal static IFavouritesDataContext Get()
        {
            if (_FavouritesDataContext != null)
            {
                return _FavouritesDataContext;
            }

            var newMyMusicDataContext = Concrete_MyMusicDataContext.Get();

            // This cache is separate from the concrete one. Clearing only this kernel leaves
            // Concrete_MyMusicDataContext holding its instance, so the next Get returns that same
            // object again.
            _FavouritesDataContext = newMyMusicDataContext;

            return newMyMusicDataContext;
        }
        
        internal static void Clear()
        {
            _FavouritesDataContext = null;
        }

        internal static void Rebind(IFavouritesDataContext value)
        {
            _FavouritesDataContext = value;
        }


    }
}

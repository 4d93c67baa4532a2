/*
 * HomeItem variant for the My Mix tile that also carries a random image collection of liked
 * artists.
 */
using GarvaTo.Features.Taste;
using Nokia.Music.Private.Types.Home;

namespace GarvaTo.Features.Home
{
    public class HomeItemWithFavourites : HomeItem
    {
        public RandomArtistImageCollection Artists { get; set; }
    }
}

using System.Collections.Generic;
using System.Threading.Tasks;
using Nokia.Entertainment.Music.Client.Models.Radio.Create;
using Nokia.Entertainment.Music.Client.Models.Settings;
using Nokia.Music;
using Nokia.Music.Types;

namespace Nokia.Entertainment.Music.Client.Models.Favourites
{
    internal interface IAddFavouritesForPlayMeModel
    {
        Task AddFavourites(List<ICreateArtist> artists);
        void DismissAddFavourites(bool skipped);
    }
}

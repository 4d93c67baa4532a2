using System.Collections.Generic;
using System.Threading.Tasks;
using Nokia.Entertainment.Music.Client.Models.Networking;
using Nokia.Music;
using Nokia.Music.Features.Account;
using Nokia.Music.Private.Types.Relationships;

namespace Nokia.Entertainment.Music.Client.Models.Favourites
{
    internal interface IFavouriteChecker
    {
        Task<bool?> UserHasAtLeastOneFavouriteAsync();
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using Nokia.Music.Features.Account;
using Nokia.Music.Features.Platform;
using Nokia.Music.Private.Types.Relationships;

namespace Nokia.Entertainment.Music.Client.Models.Favourites
{
    using Database;

    internal interface IFavouriterConverter
    {
        FavouriteArtist ConvertToFavouriteArtist(Relationship relationship);
        IEnumerable<FavouriteArtist> ConvertToFavouriteArtist(IEnumerable<Relationship> relationships);
        IList<FavouriteArtist> ConvertToFavouriteArtist(List<FavouriteDatabaseArtist> faveArtistsCached);
        IEnumerable<FavouriteDatabaseArtist> ConvertToFavouriteArtistCached(IEnumerable<IFavouriteItem> favouriteArtists);
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Nokia.Music.Features.Account;
using Nokia.Music.Features.Platform;
using Nokia.Music.Features.Utilities;
using Nokia.Music.Features.Utilities.Collections;
using Nokia.Music.Private.Types.Relationships;
using Nokia.Music.Private.Views;
using Nokia.Music;
using Nokia.Music.Types;

namespace Nokia.Entertainment.Music.Client.Models.Favourites
{
    using Database;
    using Logging;
    using Networking;

    internal interface IFavouriter : System.ComponentModel.INotifyPropertyChanged
    {
        event Action UserFavouritesChanged;
        OptimisedObservableCollection<IFavouriteItem> FavouriteArtists { get; }
        bool HasArtists { get; }
        Task UpdateCachedArtistsAsync();
        Task AddAsync(Artist artist);
        Task RemoveAsync(Artist artist);
        Task<string> GetArtistIdAsync(string name);
        bool IsFavourite(Artist artist);
        bool IsAutoFavourite(Artist artist);
        Task CheckForUpdatesAsync();
        Task ClearAsync();
        Task UpdateFavouritesAsync();
    }
}

using System.Diagnostics;
using SQLite;

namespace Nokia.Entertainment.Music.Client.Models.Favourites.Database
{
    internal interface IFavouriteArtist
    {
        int Index { get; set; }
        string Id { get; set; }
        string Artist { get; set; }
        string Path { get; set; }
        bool IsPendingAdd { get; set; }
        bool IsAutoFavourite { get; set; }
    }
}

using System;
using Nokia.Music.Features.Platform;
using Nokia.Music.Features.Utilities;

namespace Nokia.Entertainment.Music.Client.Models.Favourites
{
    internal interface IFavouriteItem
    {
        string Id { get; }
        string Name { get; }
        bool IsAutoFavourite { get; }
        Uri Thumbnail { get; }
        bool IsSelected { get; set; }
        bool Visible { get; }
        string UserId { get; }
    }
}

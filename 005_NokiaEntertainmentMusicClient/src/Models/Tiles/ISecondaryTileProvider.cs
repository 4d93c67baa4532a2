/*
 * Contract over Windows start-screen secondary tiles: checking, pinning and unpinning a tile by
 * its id and listing pinned tiles, with the async calls reporting success as a bool.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Windows.UI.StartScreen;

namespace Nokia.Entertainment.Music.Client.Models.Tiles
{
    internal interface ISecondaryTileProvider
    {
        bool IsTilePinned(string tileId);

        Task<bool> PinTileAsync(string tileId, string shortName, string displayName, string arguments, TileOptions tileOptions, Uri logoReference);

        Task<bool> UnPinTileAsync(string tileId);

        Task<IReadOnlyList<SecondaryTile>> GetPinnedTilesAsync();
    }
}

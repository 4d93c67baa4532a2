/*
 * Wraps the Windows SecondaryTile API to check, pin, unpin and list the app's secondary
 * Start-screen tiles. Pinning and unpinning each build a fresh SecondaryTile for the id and ask
 * the system to create or delete it, returning whether that worked. Pinning also logs whether the
 * user accepted or abandoned the tile. The class holds no state, so each call stands alone.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Windows.UI.StartScreen;

namespace Nokia.Entertainment.Music.Client.Models.Tiles
{
    internal sealed class SecondaryTileProvider : ISecondaryTileProvider
    {
        public bool IsTilePinned(string tileId)
        {
            return SecondaryTile.Exists(tileId);
        }

        public async Task<bool> PinTileAsync(
            string tileId, string shortName, string displayName, string arguments, TileOptions tileOptions, Uri logoReference)
        {
            SecondaryTile tile = new SecondaryTile(tileId, shortName, displayName, arguments, tileOptions, logoReference);
            if (await tile.RequestCreateAsync())
            {
                Logging.Logger.Debug(this, "Secondary tile '{0}' created by user.", tile.DisplayName);
                return true;
            }

            Logging.Logger.Debug(this, "Secondary tile '{0}' abandoned by user.", tile.DisplayName);
            return false;
        }

        public async Task<bool> UnPinTileAsync(string tileId)
        {
            // Only the id is needed to name the pinned tile that should be removed.
            SecondaryTile tile = new SecondaryTile(tileId);
            return await tile.RequestDeleteAsync();
        }

        public async Task<IReadOnlyList<SecondaryTile>> GetPinnedTilesAsync()
        {
            return await SecondaryTile.FindAllForPackageAsync();
        }
    }
}

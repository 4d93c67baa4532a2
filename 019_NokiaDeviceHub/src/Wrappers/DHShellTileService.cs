/*
 * Wraps the platform's static tile API. Delete and Update act on the first active tile that
 * matches the predicate and throw when no tile matches, so callers check ActiveTileExists first.
 */
using Microsoft.Phone.Shell;
using System;
using System.Linq;

namespace Nokia.DeviceHub.Wrappers
{
    public class DHShellTileService : IShellTileService
    {
        public void Create(Uri navigationUri, ShellTileData initialData, bool supportsWideTile)
        {
            ShellTile.Create(navigationUri, initialData, supportsWideTile);
        }

        public void DeleteActive(Func<ShellTile, bool> function)
        {
            ShellTile.ActiveTiles.First(function).Delete();
        }

        public void Update(Func<ShellTile, bool> function, ShellTileData updatedData)
        {
            ShellTile.ActiveTiles.First(function).Update(updatedData);
        }

        public bool ActiveTileExists(Func<ShellTile, bool> function)
        {
            return ShellTile.ActiveTiles.Any(function);
        }
    }
}

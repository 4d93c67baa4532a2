/*
 * Contract for finding, deleting, creating and updating Start tiles, where each tile is chosen by
 * a predicate.
 */
using System;
using Microsoft.Phone.Shell;

namespace Nokia.DeviceHub.Wrappers
{
    public interface IShellTileService
    {
        bool ActiveTileExists(Func<ShellTile, bool> function);
        void DeleteActive(Func<ShellTile, bool> function);
        void Create(Uri navigationUri, ShellTileData initialData, bool supportsWideTile);
        void Update(Func<ShellTile, bool> function, ShellTileData updatedData);
    }
}

using Microsoft.Phone.Shell;

namespace Nokia.Utilities.Phone.LiveTiles
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The LiveTilesManager interface provides a set of methods for managing Main and Secondary LiveTiles.
    /// </summary>
    public interface ILiveTileManager
    {
        #region Methods (9)
            
        /// <summary>
        /// Clears all the LiveTiles from the start screen.
        /// This includes main tile and secondary tiles.
        /// </summary>
        void ClearLiveTiles();

        /// <summary>
        /// Clears the notification data from the main live tile.
        /// </summary>
        void ClearNotificationDataFromMainTile();

        /// <summary>
        /// Gets a secondary tile instance from the uri
        /// </summary>
        /// <param name="uri">navigation path of the live tile</param>
        /// <returns>ShellTile</returns>
        ShellTile FindShellTile(Uri uri);
            
        /// <summary>
        /// Returns a collection of tiles containing the given string
        /// </summary>
        /// <param name="match">string to match in the live tiles collection</param>
        /// <returns>IEnumerable of ShellTile objects.</returns>
        IEnumerable<ShellTile> MatchTilesContaining(string match);

        /// <summary>
        /// Removes a Live Tile from Phone Start Screen
        /// </summary>
        /// <param name="launchUri">Live Tile navigation path. Used to match live tiles. Relative Uri.</param>
        bool RemoveLiveTile(Uri launchUri);

        /// <summary>
        /// Create/Update a Live Tile.
        /// </summary>
        /// <param name="launchUri">Live Tile navigation path. Used to match live tiles. Relative Uri.</param>
        /// <param name="tileData">Data with which to create/update the live tile. See the friendly constructor for this class for details.</param>
        /// <param name="supportsWideTile">(in DEPRECATED wide tiles will be removed) for windows phone 7.8 only - App supports wider tiles (large)</param>
        bool RequestLiveTile(Uri launchUri, ShellTileData tileData, bool supportsWideTile);

        /// <summary>
        /// Create/Update a Live Tile.
        /// </summary>
        /// <param name="launchUri">Live Tile navigation path. Used to match live tiles. Relative Uri.</param>
        /// <param name="tileData">Data with which to create/update the live tile. See the friendly constructor for this class for details.</param>
        bool RequestLiveTile(Uri launchUri, ShellTileData tileData);
            
        /// <summary>
        /// Update a Live Tile.
        /// </summary>
        /// <param name="launchUri">Live Tile navigation path. Used to match live tiles. Relative Uri.</param>
        /// <param name="tileData">Data with which to create/update the live tile. See the friendly constructor for this class for details.</param>
        bool UpdateLiveTile(Uri launchUri, ShellTileData tileData);

        /// <summary>
        /// Updates the count shown on the Live Tile.
        /// </summary>
        /// <param name="count">Count to show on the live tile.</param>
        void UpdateLiveTileCount(int count);
        #endregion
    }
}

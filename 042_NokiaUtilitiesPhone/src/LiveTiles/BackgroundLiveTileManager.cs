namespace Nokia.Utilities.Phone.LiveTiles
{
    using System;
    using Microsoft.Phone.Shell;

    /// <summary>
    /// The live tile manager for background agents, which may update tiles but not pin new ones.
    /// </summary>
    public class BackgroundLiveTileManager : LiveTileManager
    {
        /// <summary>
        /// Updates the tile for the address; false when it is not pinned (a background agent cannot pin it).
        /// </summary>
        public override bool RequestLiveTile(Uri launchUri, ShellTileData tileData, bool supportsWideTile)
        {
            return this.UpdateLiveTile(launchUri, tileData);
        }
    }
}

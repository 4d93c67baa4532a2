namespace Nokia.Utilities.Phone.LiveTiles
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Microsoft.Phone.Shell;

    /// <summary>
    /// ILiveTileManager over the phone's start screen tiles. The application's own tile is the first active
    /// tile; secondary tiles are matched by their navigation address.
    /// </summary>
    public class LiveTileManager : ILiveTileManager
    {
        public void ClearLiveTiles()
        {
            foreach (var tile in ShellTile.ActiveTiles.Skip(1))
            {
                tile.Delete();
            }

            this.ClearNotificationDataFromMainTile();
        }

        public void ClearNotificationDataFromMainTile()
        {
            var main = ShellTile.ActiveTiles.FirstOrDefault();
            if (main != null)
            {
                main.Update(new StandardTileData
                {
                    Count = 0,
                    BackTitle = string.Empty,
                    BackContent = string.Empty,
                    BackBackgroundImage = new Uri(string.Empty, UriKind.Relative),
                });
            }
        }

        public ShellTile FindShellTile(Uri uri)
        {
            if (uri == null)
            {
                throw new ArgumentNullException("uri");
            }

            return ShellTile.ActiveTiles.Skip(1).FirstOrDefault(tile => tile.NavigationUri.OriginalString == uri.OriginalString);
        }

        public IEnumerable<ShellTile> MatchTilesContaining(string match)
        {
            if (match == null)
            {
                throw new ArgumentNullException("match");
            }

            return ShellTile.ActiveTiles.Skip(1).Where(tile => tile.NavigationUri.OriginalString.Contains(match)).ToList();
        }

        public bool RemoveLiveTile(Uri launchUri)
        {
            var tile = this.FindShellTile(launchUri);
            if (tile == null)
            {
                return false;
            }

            tile.Delete();
            return true;
        }

        /// <summary>
        /// Updates the tile for the address, or pins a new one. Returns true when the tile was updated or pinned.
        /// </summary>
        public virtual bool RequestLiveTile(Uri launchUri, ShellTileData tileData, bool supportsWideTile)
        {
            if (this.UpdateLiveTile(launchUri, tileData))
            {
                return true;
            }

            ShellTile.Create(launchUri, tileData, supportsWideTile);
            return true;
        }

        public bool RequestLiveTile(Uri launchUri, ShellTileData tileData)
        {
            return this.RequestLiveTile(launchUri, tileData, false);
        }

        /// <summary>
        /// Updates the tile for the address; false when there is no such tile.
        /// </summary>
        public bool UpdateLiveTile(Uri launchUri, ShellTileData tileData)
        {
            if (tileData == null)
            {
                throw new ArgumentNullException("tileData");
            }

            var tile = this.FindShellTile(launchUri);
            if (tile == null)
            {
                return false;
            }

            tile.Update(tileData);
            return true;
        }

        public void UpdateLiveTileCount(int count)
        {
            var main = ShellTile.ActiveTiles.FirstOrDefault();
            if (main != null)
            {
                main.Update(new StandardTileData { Count = count });
            }
        }
    }
}

// Stand-in for Windows Phone's Microsoft.Phone.Shell.ShellTile: the start screen's tiles of this app (the primary tile first),
// kept for the program's run; creating, updating and deleting is printed as [tile].
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Phone.Shell
{
    public sealed class ShellTile
    {
        private static readonly List<ShellTile> Tiles = new List<ShellTile> { new ShellTile(new Uri("/", UriKind.Relative)) };

        private ShellTile(Uri navigationUri)
        {
            NavigationUri = navigationUri;
        }

        public static IEnumerable<ShellTile> ActiveTiles
        {
            get
            {
                lock (Tiles) return Tiles.ToList();
            }
        }

        public Uri NavigationUri { get; }

        /// <summary>The data last given to the tile.</summary>
        internal ShellTileData Data { get; private set; }

        public static void Create(Uri navigationUri, ShellTileData initialData)
        {
            Create(navigationUri, initialData, false);
        }

        public static void Create(Uri navigationUri, ShellTileData initialData, bool supportsWideTile)
        {
            if (navigationUri == null) throw new ArgumentNullException(nameof(navigationUri));
            lock (Tiles)
            {
                if (Tiles.Any(t => t.NavigationUri.OriginalString == navigationUri.OriginalString))
                {
                    throw new InvalidOperationException("Tiles can only be created once for each unique NavigationUri.");
                }
                Tiles.Add(new ShellTile(navigationUri) { Data = initialData });
            }
            StandIn.WindowsPhone.PhoneHost.WriteEvent("tile", "created " + navigationUri.OriginalString + " " + initialData?.Describe());
        }

        public void Update(ShellTileData data)
        {
            Data = data;
            StandIn.WindowsPhone.PhoneHost.WriteEvent("tile", "updated " + NavigationUri.OriginalString + " " + data?.Describe());
        }

        public void Delete()
        {
            if (NavigationUri.OriginalString == "/") throw new InvalidOperationException("The application tile cannot be deleted.");
            lock (Tiles) Tiles.Remove(this);
            StandIn.WindowsPhone.PhoneHost.WriteEvent("tile", "deleted " + NavigationUri.OriginalString);
        }
    }
}

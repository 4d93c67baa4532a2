// Stand-in for Windows Phone's Microsoft.Phone.Shell.ShellTile: the start screen's tiles of this app (the primary tile first),
// kept with the phone's data as the phone keeps them (<local app data>/StandIn.WindowsPhone/<program>/tiles.txt, one
// navigation URI a line); creating, updating and deleting is printed as [tile].
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Microsoft.Phone.Shell
{
    public sealed class ShellTile
    {
        private static readonly string TilesFile = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create),
            "StandIn.WindowsPhone", Assembly.GetEntryAssembly()?.GetName().Name ?? "App", "tiles.txt");

        private static readonly List<ShellTile> Tiles = new List<ShellTile> { new ShellTile(new Uri("/", UriKind.Relative)) }
            .Concat(File.Exists(TilesFile) ? File.ReadAllLines(TilesFile).Where(l => l.Length > 0).Select(l => new ShellTile(new Uri(l, UriKind.RelativeOrAbsolute))) : new ShellTile[0])
            .ToList();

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
                Save();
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
            lock (Tiles)
            {
                Tiles.Remove(this);
                Save();
            }
            StandIn.WindowsPhone.PhoneHost.WriteEvent("tile", "deleted " + NavigationUri.OriginalString);
        }

        /// <summary>Writes the secondary tiles to the phone's data (called under the Tiles lock).</summary>
        private static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(TilesFile));
            File.WriteAllLines(TilesFile, Tiles.Skip(1).Select(t => t.NavigationUri.OriginalString));
        }
    }
}

// Stand-in for Windows.UI.StartScreen.SecondaryTile (Windows Runtime): the tiles the user pinned to
// Start, kept in Start/tiles.json under the stand-in's data folder (see ApplicationData). Pinning is
// granted at once, as if the user agreed to the pin flyout; the launcher's `launch ARGS` starts the
// app from a tile's arguments.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Text.Json;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Storage;

namespace Windows.UI.StartScreen
{
    public sealed class SecondaryTile
    {
        private static readonly object Lock = new object();

        public SecondaryTile()
        {
        }

        public SecondaryTile(string tileId)
        {
            this.TileId = tileId;
        }

        public SecondaryTile(string tileId, string shortName, string displayName, string arguments, TileOptions tileOptions, Uri logoReference)
        {
            this.TileId = tileId;
            this.ShortName = shortName;
            this.DisplayName = displayName;
            this.Arguments = arguments;
            this.TileOptions = tileOptions;
            this.Logo = logoReference;
        }

        public string TileId { get; set; }

        public string ShortName { get; set; }

        public string DisplayName { get; set; }

        public string Arguments { get; set; }

        public TileOptions TileOptions { get; set; }

        public Uri Logo { get; set; }

        public static bool Exists(string tileId)
        {
            lock (Lock)
            {
                return Load().Any(t => t.TileId == tileId);
            }
        }

        public static IAsyncOperation<IReadOnlyList<SecondaryTile>> FindAllForPackageAsync()
        {
            return AsyncInfo.Run(token =>
            {
                lock (Lock)
                {
                    return Task.FromResult<IReadOnlyList<SecondaryTile>>(Load().Select(t => t.ToTile()).ToList());
                }
            });
        }

        public IAsyncOperation<bool> RequestCreateAsync()
        {
            return AsyncInfo.Run(token =>
            {
                lock (Lock)
                {
                    var tiles = Load();
                    tiles.RemoveAll(t => t.TileId == this.TileId);
                    tiles.Add(new Saved { TileId = this.TileId, ShortName = this.ShortName, DisplayName = this.DisplayName, Arguments = this.Arguments, Logo = this.Logo == null ? null : this.Logo.OriginalString });
                    Save(tiles);
                }

                Console.Error.WriteLine("[start] pinned tile " + this.TileId + " (" + this.DisplayName + ")");
                return Task.FromResult(true);
            });
        }

        public IAsyncOperation<bool> RequestDeleteAsync()
        {
            return AsyncInfo.Run(token =>
            {
                bool removed;
                lock (Lock)
                {
                    var tiles = Load();
                    removed = tiles.RemoveAll(t => t.TileId == this.TileId) > 0;
                    Save(tiles);
                }

                if (removed)
                {
                    Console.Error.WriteLine("[start] unpinned tile " + this.TileId);
                }

                return Task.FromResult(removed);
            });
        }

        private static string FilePath
        {
            get { return Path.Combine(ApplicationData.Current.RootPath, "Start", "tiles.json"); }
        }

        private static List<Saved> Load()
        {
            return File.Exists(FilePath) ? JsonSerializer.Deserialize<List<Saved>>(File.ReadAllText(FilePath)) ?? new List<Saved>() : new List<Saved>();
        }

        private static void Save(List<Saved> tiles)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, JsonSerializer.Serialize(tiles));
        }

        private sealed class Saved
        {
            public string TileId { get; set; }

            public string ShortName { get; set; }

            public string DisplayName { get; set; }

            public string Arguments { get; set; }

            public string Logo { get; set; }

            public SecondaryTile ToTile()
            {
                return new SecondaryTile(this.TileId, this.ShortName, this.DisplayName, this.Arguments, TileOptions.None, this.Logo == null ? null : new Uri(this.Logo, UriKind.RelativeOrAbsolute));
            }
        }
    }
}

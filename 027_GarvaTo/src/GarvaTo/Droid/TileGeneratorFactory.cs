using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Graphics;
using Cirrious.CrossCore;
using GarvaTo.Droid.BackgroundAudio;
using GarvaTo.Droid.BackgroundAudio.ClientSpecific;
using GarvaTo.Features;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Utilities.Logging;
using Nokia.Music.Types;

namespace GarvaTo.Droid
{
    /// <summary>
    /// Builds the artwork of artist mixes and playlists from several thumbnails: up to four images
    /// side by side in a tile of the given aspect ratio, saved as a PNG under the app's files
    /// folder. With no image the tile is left plain.
    /// </summary>
    public class TileGeneratorFactory : ITileGeneratorFactory
    {
        private const string TileFolder = "Tiles";
        private const int TileHeight = 320;
        private const int MaxImages = 4;

        private readonly IImageCacheEngineHolder _imageCache;

        public TileGeneratorFactory(IImageCacheEngineHolder imageCache)
        {
            _imageCache = imageCache;
        }

        public bool IsSupported
        {
            get { return true; }
        }

        public Task<string> GenerateTile(TileGeneratorStyle style, List<ThumbnailSet> images, string fileName, int widthAspectRatio = 2, int heightAspectRatio = 1)
        {
            return Task.Run(() =>
            {
                var height = TileHeight;
                var width = TileHeight * Math.Max(1, widthAspectRatio) / Math.Max(1, heightAspectRatio);
                var sources = (images ?? new List<ThumbnailSet>())
                    .Select(t => t.Thumb320Uri ?? t.Thumb200Uri ?? t.Thumb100Uri ?? t.Thumb640Uri)
                    .Where(u => u != null)
                    .Take(MaxImages)
                    .ToList();

                using (var tile = Bitmap.CreateBitmap(width, height, Bitmap.Config.Argb8888))
                using (var canvas = new Canvas(tile))
                {
                    canvas.DrawColor(style == TileGeneratorStyle.Playlist ? Color.DarkGray : Color.Black);
                    var cellWidth = sources.Count == 0 ? width : width / sources.Count;
                    for (int i = 0; i < sources.Count; i++)
                    {
                        try
                        {
                            var image = _imageCache.CacheEngine.LoadEx(sources[i].OriginalString).Resize(cellWidth, height).Get();
                            if (image != null)
                            {
                                canvas.DrawBitmap(image, new Rect(0, 0, image.Width, image.Height), new Rect(i * cellWidth, 0, (i + 1) * cellWidth, height), null);
                            }
                        }
                        catch (Exception e)
                        {
                            Logger.Warning(this, "Tile image {0} not loaded: {1}", sources[i], e.Message);
                        }
                    }

                    var path = GetTilePath(fileName, true);
                    Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
                    using (var stream = File.Create(path))
                    {
                        tile.Compress(Bitmap.CompressFormat.Png, 100, stream);
                    }

                    return path;
                }
            });
        }

        public string GetTilePath(string fileName, bool fullPath = false)
        {
            var relative = TileFolder + "/" + fileName + ".png";
            return fullPath ? System.IO.Path.Combine(Application.Context.FilesDir.AbsolutePath, relative) : relative;
        }
    }
}

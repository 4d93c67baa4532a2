/*
 * Shows the playing track on the app's primary tile, or restores the static app tile. It renders a
 * medium and a wide image through TileFactory and then points the tile at them. A title is
 * rendered only when it differs from the last one, and the tile is switched back to the app images
 * when there is no track, when rendering fails or when memory is short. State held across calls
 * makes that state sticky: once peak memory passes the stop threshold, rendering stays off for the
 * life of the instance. A flag also stops repeated restores until the next successful render
 * clears it. High-resolution templates are used only on screens scaled above 100 while memory is
 * below the reduced-quality threshold.
 */
namespace Nokia.Media.AudioAgent.Core
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media.Imaging;

    using Microsoft.Phone.Info;
    using Microsoft.Phone.Shell;

    using Nokia.TileRendering;
    using Nokia.TileRendering.Templates.NowPlaying;
    using Nokia.Utilities.Logging;
    using Nokia.Utilities.Serialisation;

    using Resource = Nokia.Media.MusicClient.Translations.Resource;

    /// <summary>
    /// Nowplaying tile model.
    /// </summary>
    public class NowPlayingTileModel : INowPlayingTileModel
    {
        /// <summary>
        /// The serialized key to use to store the application title.
        /// </summary>
        private const string AppTitleLabelKey = "AppTitleLabel";

        private const string DefaultMediumNowPlayingTileFileName = "DefaultNowPlayingTileMedium.png";

        /// <summary>
        /// Shell tiles can only load isolated-storage images from the Shared/ShellContent folder,
        /// so every tile URI is built on this prefix.
        /// </summary>
        private const string IsolatedStoragePath = "isostore:/Shared/ShellContent/";

        /// <summary>
        /// The name of the image file for the large (214x464) app tile.
        /// </summary>
        private const string LargeAppTileFileName = "AppTileLarge.png";

        /// <summary>
        /// The name of the image file for the large (214x464) now playing tile.
        /// </summary>
        private const string LargeNowPlayingTileFileName = "NowPlayingTileLarge.png";

        /// <summary>
        /// The name of the image file for the medium (214x210) app tile.
        /// </summary>
        private const string MediumAppTileFileName = "AppTileMedium.png";

        /// <summary>
        /// The name of the image file for the medium (214x210) now playing tile.
        /// </summary>
        private const string MediumNowPlayingTileFileName = "NowPlayingTileMedium.png";

        /// <summary>
        /// At or above this peak-memory percentage, the smaller WVGA templates are used even on
        /// high-resolution screens.
        /// </summary>
        private const double ReducedQualityRenderingThreshold = 90.0;

        /// <summary>
        /// The name of the image file for the small (158x158) app tile.
        /// </summary>
        private const string SmallAppTileFileName = "AppTileSmall.png";

        /// <summary>
        /// Above this peak-memory percentage, rendering stops for good and the app tile is
        /// restored.
        /// </summary>
        private const double StopRenderingThreshold = 95.0;

        private readonly Uri _largeAppTileImageUri = new Uri(IsolatedStoragePath + LargeAppTileFileName, UriKind.Absolute);

        private readonly Uri _largeNowPlayingTileImageUri = new Uri(IsolatedStoragePath + LargeNowPlayingTileFileName, UriKind.Absolute);

        private readonly Uri _mediumAppTileImageUri = new Uri(IsolatedStoragePath + MediumAppTileFileName, UriKind.Absolute);

        private readonly Uri _mediumNowPlayingTileImageUri = new Uri(IsolatedStoragePath + MediumNowPlayingTileFileName, UriKind.Absolute);

        private readonly Uri _smallAppTileImageUri = new Uri(IsolatedStoragePath + SmallAppTileFileName, UriKind.Absolute);

        /// <summary>
        /// Compared with the track title only, so a new track with the same title reuses the
        /// existing images and just reapplies the tile data.
        /// </summary>
        private string _lastRenderedTrackName;

        /// <summary>
        /// Once set, it is never cleared in this class, so every later render call returns false
        /// immediately.
        /// </summary>
        private bool _memoryLimitHit;

        /// <summary>
        /// True while the app tile is shown; RestoreAppTile uses it to skip repeat updates, and a
        /// successful render clears it.
        /// </summary>
        private bool _showingRestoredTile;

        [Inject]
        public ISerialiser Serialiser { get; set; }

        [Inject]
        public ITileFactory TileFactory { get; set; }

        public double MemoryPercentageUsed
        {
            get
            {
                // Uses peak memory, which never falls during the process; for example, a peak of
                // 171 MB against a 180 MB limit gives 95.0 and still renders, while 172 MB gives
                // about 95.6 and stops.
                return (((double)DeviceStatus.ApplicationPeakMemoryUsage)/DeviceStatus.ApplicationMemoryUsageLimit)*100;
            }
        }

        /// <summary>
        /// Returns true only when the tile now shows the now-playing images; every false path
        /// except the latched memory case restores the app tile.
        /// </summary>
        public bool RenderNowPlayingTile(IAudioTrack playingTrackData, Stream image, Stream fallbackStream)
        {
            if (this._memoryLimitHit)
            {
                return false;
            }

            if (playingTrackData == null)
            {
                this.RestoreAppTile();
                return false;
            }

            // Checked before the title comparison, so crossing the limit stops even a tile update
            // for the same track.
            if (MemoryPercentageUsed > StopRenderingThreshold)
            {
                this.RestoreAppTile();
                this._memoryLimitHit = true;
                return false;
            }

            if (this._lastRenderedTrackName != playingTrackData.Title)
            {
                // Decoding happens immediately rather than being delayed, and only to the
                // 210-pixel medium tile height, which keeps the bitmap small.
                var sourceImage = new BitmapImage
                {
                    CreateOptions = BitmapCreateOptions.None,
                    DecodePixelHeight = 210
                };

                if (image != null)
                {
                    try
                    {
                        // If the art stream cannot be read, the fallback art is used instead and
                        // image is cleared, so the templates below treat the track as having no
                        // art of its own.
                        sourceImage.SetSource(image);
                    }
                    catch
                    {
                        // if reading the image fails, fallback to default albumart
                        if (fallbackStream != null)
                        {
                            sourceImage.SetSource(fallbackStream);
                        }

                        image = null;
                    }
                }
                else if (fallbackStream != null)
                {
                    // With no art stream, the fallback is shown but image stays null, so the
                    // medium tile still adds the title text.
                    sourceImage.SetSource(fallbackStream);
                }

                TileInstance mediumTileObject;
                // A scale factor above 100 means a screen denser than WVGA; the WXGA template also
                // needs memory below 90 percent.
                if (Application.Current.Host.Content.ScaleFactor > 100 && MemoryPercentageUsed < ReducedQualityRenderingThreshold)
                {
                    mediumTileObject = this.TileFactory.CreateTileInstance(
                    MediumNowPlayingTileFileName,
                    new NowPlayingMediumTemplateWXGA
                    {
                        Image = sourceImage,
                        TextLine1 = image == null ? playingTrackData.Title : null,
                    },
                    TileSizes.MediumWxga);
                }
                else
                {
                    mediumTileObject = this.TileFactory.CreateTileInstance(
                    MediumNowPlayingTileFileName,
                    new NowPlayingMediumTemplateWVGA
                    {
                        Image = sourceImage,
                        TextLine1 = image == null ? playingTrackData.Title : null,
                    },
                    TileSizes.MediumWvga);
                }                

                try
                {
                    // On failure the app tile is restored and _lastRenderedTrackName stays
                    // unchanged, so the next call for the same title tries again.
                    mediumTileObject.CreateImage();
                }
                catch (Exception exception)
                {
                    Logger.Warning(this, "Exception when saving medium app tile image, restoring to default: {0}", exception.Message);

                    this.RestoreAppTile();
                    return false;
                }

                // if the app is running on WXGA, we can use a better template for the large tile, which also saves some memory on the device
                TileInstance largeTileObject;
                // Memory is checked again here, so the medium tile can be WXGA while the large one
                // falls back to WVGA if peak usage rose in between.
                if (Application.Current.Host.Content.ScaleFactor > 100 && MemoryPercentageUsed < ReducedQualityRenderingThreshold)
                {
                    largeTileObject = this.TileFactory.CreateTileInstance(
                    LargeNowPlayingTileFileName,
                    new NowPlayingLargeTemplateWXGA
                    {
                        Image = image == null ? null : sourceImage,
                        TextLine1 = playingTrackData.Title,
                        TextLine2 = playingTrackData.Artist
                    },
                    TileSizes.LargeWxga);
                }
                else
                {
                    largeTileObject = this.TileFactory.CreateTileInstance(
                    LargeNowPlayingTileFileName,
                    new NowPlayingLargeTemplateWVGA
                    {
                        Image = image == null ? null : sourceImage,
                        TextLine1 = playingTrackData.Title,
                        TextLine2 = playingTrackData.Artist
                    },
                    TileSizes.LargeWvga);
                }              

                try
                {
                    largeTileObject.CreateImage();
                }
                catch (Exception exception)
                {
                    Logger.Warning(this, "Exception when saving large app tile image, restoring to default: {0}", exception.Message);

                    this.RestoreAppTile();
                    return false;
                }

                // Drops the bitmap's source and forces a collection so its decoded memory is
                // released before the next render.
                sourceImage.UriSource = null;

                GC.Collect();

                // Recorded only after both images were created, so a failed render is retried on
                // the next call.
                this._lastRenderedTrackName = playingTrackData.Title;
            }

            // Updating the tile periodically updates tile memory usage counters and avoid hitting memory limit
            var tileData = new FlipTileData
            {
                Title = " ",
                BackgroundImage = this._mediumNowPlayingTileImageUri,
                WideBackgroundImage = this._largeNowPlayingTileImageUri
            };

            // ActiveTiles lists the application's primary tile first, so that is the tile this
            // updates.
            ShellTile.ActiveTiles.First().Update(tileData);
            // Cleared so that a later failure or stop will actually restore the app tile again.
            this._showingRestoredTile = false;

            return true;
        }

        public void RestoreAppTile()
        {
            // Skips the update while the app tile is already shown, so repeated failures do not
            // rewrite the tile.
            if (!this._showingRestoredTile)
            {
                // A stored title is preferred; a missing one falls back to the localised app name,
                // and the check below does the same for an empty stored title.
                string appTitle = this.Serialiser.Deserialize<string>(AppTitleLabelKey) ??
                    Resource.ApplicationNameTitlecase;

                var tileData = new FlipTileData
                {
                    Title = string.IsNullOrEmpty(appTitle) ? Resource.ApplicationNameTitlecase : appTitle,
                    SmallBackgroundImage = this._smallAppTileImageUri,
                    BackgroundImage = this._mediumAppTileImageUri,
                    WideBackgroundImage = this._largeAppTileImageUri
                };

                ShellTile.ActiveTiles.First().Update(tileData);

                this._showingRestoredTile = true;
            }
        }

        /// <summary>
        /// The path is relative to isolated storage and matches the isostore tile URIs; the bitmap
        /// is saved as a JPEG at full size and quality 100.
        /// </summary>
        private void SaveImage(BitmapImage bitmap, string fileName)
        {
            var path = string.Format(@"Shared/ShellContent/{0}", fileName);

            this.Serialiser.ApplyToFileStream(
                fileStream =>
                {
                    var outputBitmap = new WriteableBitmap(bitmap);
                    outputBitmap.SaveJpeg(fileStream, outputBitmap.PixelWidth, outputBitmap.PixelHeight, 0, 100);
                },
                path);
        }
    }
}

/*
 * Builds the images and label for the application's Start-screen tile. UpdateAppTileImages takes
 * up to eight distinct cover-art sources from the play history. With two or more, it writes the
 * small tile from a packaged resource and renders medium and wide collages of the covers.
 * Otherwise, or if rendering throws, it copies packaged images for all three sizes into shared
 * storage. ResetAppTile points the primary tile at the same fixed isostore files, so the tile
 * shows whatever the last update wrote. Each method rereads the subscription flag from settings.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Media.Imaging;
using Microsoft.Phone.Shell;
using Nokia.TileRendering;
using Nokia.TileRendering.Templates.History;
using Nokia.Media.MusicClient.Models.PlayHistory;
using Nokia.Utilities;
using Nokia.Utilities.ImageCache;
using Nokia.Utilities.Phone.Application;
using Nokia.Media.MusicClient.Translations;
using Nokia.Utilities.Serialisation;
using Nokia.Media.AudioAgent.Core.Models.Logging;
using Nokia.Utilities.UI.Resolution;

namespace Nokia.Media.MusicClient.Models.AppTile
{
    public class AppTileModel : IAppTileModel
    {
        #region Constants

        /// <summary>
        /// Settings key under which the tile label text is serialised at the end of
        /// UpdateAppTileImages.
        /// </summary>
        private const string AppTitleLabelKey = "AppTitleLabel";
        /// <summary>
        /// Absolute isostore form of the folder that SharedContentPathTemplate names relatively;
        /// the tile URIs and the written files must agree on it.
        /// </summary>
        private const string IsolatedStoragePath = "isostore:/Shared/ShellContent/";
        private const string LargeAppTileFileName = "AppTileLarge.png";
        private const string LargeAppTilePlusFileName = "AppTileLarge.png";
        /// <summary>
        /// Caps the covers taken from history and sets the length of the bitmap array. The wide
        /// templates use all eight slots, the medium ones the first four.
        /// </summary>
        private const int MaxHistoryItems = 8;
        private const string MediumAppTileFileName = "AppTileMedium.png";
        private const string MediumAppTilePlusFileName = "AppTileMedium.png";
        private const string SharedContentPathTemplate = "Shared/ShellContent/{0}";
        private const string SmallAppTileFileName = "AppTileSmall.png";
        private const string SmallAppTilePlusFileName = "AppTileSmall.png";

        #endregion

        #region Injected Services

        [Inject]
        public IApplicationSettings ApplicationSettings { private get; set; }

        [Inject]
        public IMusicClientLogger ClientLogger { private get; set; }

        [Inject]
        public IImageCachePipeline ImageCachePipeline { get; set; }

        [Inject]
        public IPlayHistoryModel PlayHistory { get; set; }

        [Inject]
        public ISerialiser Serialiser { get; set; }

        [Inject]
        public ITileFactory TileFactory { get; set; }

        #endregion

        #region Fields

        /// <summary>
        /// The copy and render methods rewrite the files behind these URIs while the URIs
        /// themselves stay the same.
        /// </summary>
        private readonly Uri _largeAppTileImageUri = new Uri(IsolatedStoragePath + LargeAppTileFileName);
        private readonly Uri _mediumAppTileImageUri = new Uri(IsolatedStoragePath + MediumAppTileFileName);
        private readonly Uri _smallAppTileImageUri = new Uri(IsolatedStoragePath + SmallAppTileFileName);
        /// <summary>
        /// Holds whether the subscription key exists in settings. Each method that reads it assigns
        /// it from settings just before.
        /// </summary>
        private bool _hasNokiaMusicPlus;

        #endregion

        #region Helper Methods

        public void ResetAppTile()
        {
            // Only the presence of the key, not its value, selects the premium title.
            _hasNokiaMusicPlus = ApplicationSettings.Contains("hasNokiaMusicPlusSubscription");
            var tileData = new FlipTileData
            {
                Title = _hasNokiaMusicPlus ? Resource.ApplicationNameTitlecasePremium : Resource.ApplicationNameTitlecase,
                SmallBackgroundImage = _smallAppTileImageUri,
                BackgroundImage = _mediumAppTileImageUri,
                WideBackgroundImage = _largeAppTileImageUri,
                BackBackgroundImage = new Uri("/", UriKind.Relative)
            };

            try
            {
                // ShellTile.ActiveTiles lists the application tile first, so this updates the
                // primary tile's title and image URIs.
                var tile = ShellTile.ActiveTiles.First();
                tile.Update(tileData);
            }
            catch (TypeInitializationException e)
            {
                ClientLogger.LogAsync(e, ClientLogCategory.UnhandledException);
                Debugger.Break();
            }
        }

        public void UpdateAppTileImages()
        {
            // Covers are filtered, deduplicated and capped, in that order. Artworks A, A, empty,
            // B, C give [A, B, C], so three distinct covers reach rendering; empty sources never
            // take a slot.
            var historyItems = PlayHistory.FetchRecentlyPlayedTracks()
                                          .Select(x => x.Artwork)
                                          .Where(x => !string.IsNullOrEmpty(x))
                                          .Distinct()
                                          .Take(MaxHistoryItems)
                                          .ToList();

            // Zero or one distinct cover is not enough for a collage and falls back to the
            // packaged images.
            if (historyItems.Count > 1)
            {
                // The small tile always comes from the packaged resource; only the medium and wide
                // tiles are rendered from history.
                CopySmallAppTileImage();
                try
                {
                    RenderHistoryImages(historyItems);
                }
                catch (Exception)
                {
                    // Any rendering failure rewrites all three sizes with packaged images.
                    CopyStandardAppTileImages();
                }
            }
            else
            {
                CopyStandardAppTileImages();
            }

            // The label is saved whichever image path ran, so it follows the current subscription
            // state.
            _hasNokiaMusicPlus = ApplicationSettings.Contains("hasNokiaMusicPlusSubscription");
            var appTileLabelText = _hasNokiaMusicPlus
                                       ? Resource.ApplicationNameTitlecasePremium
                                       : Resource.ApplicationNameTitlecase;
            Serialiser.Serialise(AppTitleLabelKey, appTileLabelText);
        }

        /// <summary>
        /// Fills a fixed eight-slot array in stream order, and slots past the stream count stay
        /// null. For example, three covers leave slots 3 to 7 empty for the templates.
        /// </summary>
        private static BitmapImage[] CreateBitmapImagesList(List<MemoryStream> imageStreamsList)
        {
            var bitmapImages = new BitmapImage[MaxHistoryItems];
            for (var i = 0; i < imageStreamsList.Count; i++)
            {
                // CreateOptions None decodes at SetSource instead of deferring, which lets the
                // stream be disposed right after. DecodePixelHeight scales each cover to 100
                // pixels high while decoding.
                var bitmapImage = new BitmapImage
                    {
                        CreateOptions = BitmapCreateOptions.None,
                        DecodePixelHeight = 100
                    };
                bitmapImage.SetSource(imageStreamsList[i]);
                bitmapImages[i] = bitmapImage;
                imageStreamsList[i].Dispose();
            }
            return bitmapImages;
        }

        /// <summary>
        /// Writes the packaged small tile image, chosen by the subscription flag, as a PNG into the
        /// shared folder under SmallAppTileFileName, the name the tile URI points at.
        /// </summary>
        private void CopySmallAppTileImage()
        {
            _hasNokiaMusicPlus = ApplicationSettings.Contains("hasNokiaMusicPlusSubscription");

            var resourceUri = new Uri(_hasNokiaMusicPlus ? SmallAppTilePlusFileName : SmallAppTileFileName, UriKind.Relative);
            using (var stream = Application.GetResourceStream(resourceUri).Stream)
            {
                var smallTileBitmapImage = new BitmapImage
                    {
                        CreateOptions = BitmapCreateOptions.None
                    };

                // An empty resource writes nothing and leaves the previous small image in place.
                if (stream != null && stream.Length == 0)
                {
                    return;
                }

                smallTileBitmapImage.SetSource(stream);

                var tileFilePath = string.Format(SharedContentPathTemplate, SmallAppTileFileName);
                Serialiser.ApplyToFileStream(fileStream =>
                                             new WriteableBitmap(smallTileBitmapImage).SavePng(fileStream), tileFilePath);
            }
        }

        /// <summary>
        /// Repeats the small-tile steps for the small, medium and wide images, in that order. An
        /// empty resource returns from the whole method, so the later sizes keep their previous
        /// files.
        /// </summary>
        private void CopyStandardAppTileImages()
        {
            _hasNokiaMusicPlus = ApplicationSettings.Contains("hasNokiaMusicPlusSubscription");
            using (var stream = Application.GetResourceStream(new Uri(_hasNokiaMusicPlus ? SmallAppTilePlusFileName : SmallAppTileFileName, UriKind.Relative)).Stream)
            {
                var smallTileBitmapImage = new BitmapImage
                {
                    CreateOptions = BitmapCreateOptions.None
                };

                if (stream != null && stream.Length == 0)
                {
                    return;
                }

                smallTileBitmapImage.SetSource(stream);

                var tileFilePath = string.Format(SharedContentPathTemplate, SmallAppTileFileName);
                Serialiser.ApplyToFileStream(fileStream =>
                                             new WriteableBitmap(smallTileBitmapImage).SavePng(fileStream), tileFilePath);
            }

            using (var stream = Application.GetResourceStream(new Uri(_hasNokiaMusicPlus ? MediumAppTilePlusFileName : MediumAppTileFileName, UriKind.Relative)).Stream)
            {
                var mediumTileBitmapImage = new BitmapImage
                {
                    CreateOptions = BitmapCreateOptions.None
                };

                if (stream != null && stream.Length == 0)
                {
                    return;
                }

                mediumTileBitmapImage.SetSource(stream);

                var tileFilePath = string.Format(SharedContentPathTemplate, MediumAppTileFileName);
                Serialiser.ApplyToFileStream(fileStream =>
                                             new WriteableBitmap(mediumTileBitmapImage).SavePng(fileStream), tileFilePath);
            }

            using (var stream = Application.GetResourceStream(new Uri(_hasNokiaMusicPlus ? LargeAppTilePlusFileName : LargeAppTileFileName, UriKind.Relative)).Stream)
            {
                var largeTileBitmapImage = new BitmapImage
                {
                    CreateOptions = BitmapCreateOptions.None
                };

                if (stream == null || stream.Length == 0)
                {
                    return;
                }

                largeTileBitmapImage.SetSource(stream);

                var tileFilePath = string.Format(SharedContentPathTemplate, LargeAppTileFileName);
                Serialiser.ApplyToFileStream(fileStream =>
                                             new WriteableBitmap(largeTileBitmapImage).SavePng(fileStream), tileFilePath);
            }
        }

        /// <summary>
        /// Turns each cover source into an in-memory stream through the image cache, one request at
        /// a time. Responses whose cached file yields no bytes are dropped, so the list can be
        /// shorter than the input, with later covers moving up.
        /// </summary>
        private List<MemoryStream> CreateImageStreamsList(IEnumerable<string> historyList)
        {
            var imageStreamsList = new List<MemoryStream>();
            using var requestCompleted = new AutoResetEvent(false);
            foreach (var imageSource in historyList.Take(MaxHistoryItems))
            {
                // A cover not yet cached completes on another thread: each request is waited for,
                // so the list holds every cover, in the history's order, when it is returned.
                ImageCachePipeline.BeginRequest(new ImageCacheRequest { Source = imageSource },
                                                delegate(IImageCacheResponse response)
                                                    {
                                                        // A missing stream becomes an empty one, so the
                                                        // length check below drops it instead of failing.
                                                        var imageStream =
                                                            Serialiser.CreateMemoryStream(response.IsolatedStoragePath)
                                                            ?? new MemoryStream();
                                                        if (imageStream.Length > 0)
                                                        {
                                                            imageStreamsList.Add(imageStream);
                                                        }
                                                        // Signalled even when the cover is dropped,
                                                        // otherwise WaitOne would block forever. If the
                                                        // callback runs before WaitOne, the AutoResetEvent
                                                        // stays set and the wait returns at once.
                                                        requestCompleted.Set();
                                                    }
                    );
                requestCompleted.WaitOne();
            }
            return imageStreamsList;
        }
        /// <summary>
        /// Loads the covers, then fills history templates matched to the screen. The medium
        /// template takes covers 0 to 3 and the wide one 0 to 7, with null for any that are
        /// missing. Two covers, for example, fill Image1 and Image2 and leave the rest null.
        /// </summary>
        private void RenderHistoryImages(IEnumerable<string> historyItems)
        {
            _hasNokiaMusicPlus = ApplicationSettings.Contains("hasNokiaMusicPlusSubscription");

            var imageStreamsList = CreateImageStreamsList(historyItems);
            var bitmapImages = CreateBitmapImagesList(imageStreamsList);

            var resolutionHelper = new ResolutionHelper();

            TileInstance mediumTileInstance;
            TileInstance largeTileInstance;

            // High-resolution screens use the WXGA templates and tile sizes, others the WVGA ones;
            // the image assignments are the same in both.
            if (resolutionHelper.IsHighResolution)
            {
                var mediumTileTemplate = new HistoryMediumTemplateWXGA
                {
                    Image1 = bitmapImages[0],
                    Image2 = bitmapImages[1],
                    Image3 = bitmapImages[2],
                    Image4 = bitmapImages[3]
                };

                mediumTileInstance = TileFactory.CreateTileInstance(MediumAppTileFileName, mediumTileTemplate, TileSizes.MediumWxga);

                var largeTileTemplate = new HistoryLargeTemplateWXGA
                {
                    Image1 = bitmapImages[0],
                    Image2 = bitmapImages[1],
                    Image3 = bitmapImages[2],
                    Image4 = bitmapImages[3],
                    Image5 = bitmapImages[4],
                    Image6 = bitmapImages[5],
                    Image7 = bitmapImages[6],
                    Image8 = bitmapImages[7]
                };

                largeTileInstance = TileFactory.CreateTileInstance(LargeAppTileFileName, largeTileTemplate, TileSizes.LargeWxga);
            }
            else
            {
                var mediumTileTemplate = new HistoryMediumTemplateWVGA
                {
                    Image1 = bitmapImages[0],
                    Image2 = bitmapImages[1],
                    Image3 = bitmapImages[2],
                    Image4 = bitmapImages[3]
                };

                mediumTileInstance = TileFactory.CreateTileInstance(MediumAppTileFileName, mediumTileTemplate,
                                                                    TileSizes.MediumWvga);

                var largeTileTemplate = new HistoryLargeTemplateWVGA
                {
                    Image1 = bitmapImages[0],
                    Image2 = bitmapImages[1],
                    Image3 = bitmapImages[2],
                    Image4 = bitmapImages[3],
                    Image5 = bitmapImages[4],
                    Image6 = bitmapImages[5],
                    Image7 = bitmapImages[6],
                    Image8 = bitmapImages[7]
                };

                largeTileInstance = TileFactory.CreateTileInstance(LargeAppTileFileName, largeTileTemplate, TileSizes.LargeWvga);
            }

            // Nothing is rendered until CreateImage runs on each instance. Exceptions here reach
            // the catch in UpdateAppTileImages.
            mediumTileInstance.CreateImage();
            largeTileInstance.CreateImage();
        }

        #endregion
    }
}

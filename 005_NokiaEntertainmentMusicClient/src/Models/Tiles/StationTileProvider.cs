/*
 * Builds and pins Start-screen secondary tiles for radio stations, and starts playback when the
 * app is launched from one of those tiles. Pinning renders a 150×150 PNG into the app's local
 * folder and serialises the station's id, type data, offline status and kind into the tile's
 * arguments. Rendering runs through RenderToMemoryStream and RenderStationArtworkAsync, which pick
 * artwork from the local Radio folder, a download or a packaged fallback, resize it with the WinRT
 * imaging codecs and compose it with text and icons using Direct2D over a WIC bitmap. Tile ids
 * come from GenerateValidTileId, and the pin, unpin, pinned check and image purge all depend on it
 * giving the same id for the same station. Initialisation removes local .png files that no longer
 * belong to any pinned tile.
 */
namespace Nokia.Entertainment.Music.Client.Models.Tiles
{
    using Nokia.Entertainment.Music.Client.Logging;
    using Nokia.Entertainment.Music.Client.Models.Radio.Data;
    using Nokia.Entertainment.Music.Client.Models.MyMusic.Local;
    using Nokia.Entertainment.Music.Client.ViewModels.Radio;
    using Nokia.Music.Features.Playlists;
    using Nokia.Music.Features.Platform;
    using Nokia.Music.Features.Utilities;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Net.Http;
    using System.Threading.Tasks;
    using Windows.Foundation;
    using Windows.Graphics.Imaging;
    using Windows.Storage;
    using Windows.Storage.Streams;
    using Windows.UI.StartScreen;
    using SharpDX;
    using SharpDX.Direct2D1;
    using SharpDX.DirectWrite;
    using SharpDX.IO;
    using SharpDX.WIC;

    /// <summary>
    /// Keeps a station's pinned tile, its tile image file and its launch arguments tied together
    /// through one derived tile id.
    /// </summary>
    internal sealed class StationTileProvider : InitialisableLockBase, IStationTileProvider
    {
        /// <summary>
        /// Timeout in seconds for the HttpClient that downloads streaming artwork.
        /// </summary>
        private const int DefaultTimeoutForDownload = 30;

        /// <summary>
        /// Turns a file name in the local app data folder into the ms-appdata URI that the tile
        /// uses for its image.
        /// </summary>
        private const string AppdataLocalFormat = "ms-appdata:///local/{0}";

        /// <summary>
        /// Query argument passed to GetFilesAsync when purging, so that only tile images are
        /// considered for deletion.
        /// </summary>
        private const string ImageFilePattern = ".png";
        /// <summary>
        /// Asset paths below are given to the WIC decoder as file names, and the fallback art is
        /// opened relative to the package install folder.
        /// </summary>
        private const string PlayIconUri = @"Assets\icons\play.png";
        private const string ExplicitIconUri = @"Assets\explicit.png";
        private const string NoArtworkIconUri = @"Assets\W8_Music_asset_DefaulPackArt_200px.png";

        public StationTileProvider(IDispatcher dispatch)
            : base(dispatch)
        {
        }

        /// <summary>
        /// Injected; every pin, unpin and pinned-state call goes through it, so it must be set
        /// before those methods run.
        /// </summary>
        [Inject]
        public ISecondaryTileProvider SecondaryTileProvider { private get; set; }


        /// <summary>
        /// Adapts a .NET Stream to IRandomAccessStream, so the PNG rendered into a MemoryStream can
        /// be fed to RandomAccessStream.CopyAndCloseAsync.
        /// </summary>
        private class MemoryRandomAccessStream : IRandomAccessStream
        {
            private readonly Stream _stream;

            public MemoryRandomAccessStream(Stream stream)
            {
                _stream = stream;
            }

            /// <summary>
            /// Moves the shared underlying position first, so the returned view starts reading at
            /// the requested offset.
            /// </summary>
            public IInputStream GetInputStreamAt(ulong position)
            {
                _stream.Position = (long)position;
                return _stream.AsInputStream();
            }

            /// <summary>
            /// Also moves the shared position, so input and output views from one instance affect
            /// each other.
            /// </summary>
            public IOutputStream GetOutputStreamAt(ulong position)
            {
                _stream.Position = (long)position;
                return _stream.AsOutputStream();
            }

            /// <summary>
            /// Reports and sets the length of the wrapped stream directly, with no buffering in
            /// between.
            /// </summary>
            public ulong Size
            {
                get
                {
                    return (ulong)_stream.Length;
                }
                set
                {
                    _stream.SetLength((long)value);
                }
            }

            public bool CanRead { get { return true; } }
            public bool CanWrite { get { return true; } }

            /// <summary>
            /// Cloning would need a second independent position over the same stream, which a
            /// single Stream cannot provide.
            /// </summary>
            public IRandomAccessStream CloneStream()
            {
                throw new NotSupportedException();
            }

            public ulong Position
            {
                get { return (ulong)_stream.Position; }
            }

            public void Seek(ulong position)
            {
                _stream.Seek((long)position, SeekOrigin.Begin);
            }

            /// <summary>
            /// Disposes the wrapped stream, so disposing this adapter also closes the MemoryStream
            /// that RenderToMemoryStream returned.
            /// </summary>
            public void Dispose()
            {
                _stream.Dispose();
            }


            /// <summary>
            /// Reads, flushes and writes each go through a view at offset 0, not at the current
            /// Position.
            /// </summary>
            public IAsyncOperationWithProgress<IBuffer, uint> ReadAsync(IBuffer buffer, uint count, InputStreamOptions options)
            {
                var inputStream = GetInputStreamAt(0u);
                return inputStream.ReadAsync(buffer, count, options);
            }

            public IAsyncOperation<bool> FlushAsync()
            {
                var outputStream = GetOutputStreamAt(0u);
                return outputStream.FlushAsync();
            }

            public IAsyncOperationWithProgress<uint, uint> WriteAsync(IBuffer buffer)
            {
                var outputStream = GetOutputStreamAt(0u);
                return outputStream.WriteAsync(buffer);
            }
        }

        /// <summary>
        /// Returns true only when the tile provider reports the tile as pinned; any failure while
        /// rendering or pinning is logged and gives false.
        /// </summary>
        public async Task<bool> PinStationAsync(ObservableRadioStation station)
        {
            bool pinToStart = false;

            try
            {
                // Tile size 150×150 matches the fixed pixel positions used in
                // RenderToMemoryStream.
                IStorageFile imageFile = await RenderTileToFileAsync(station, 150, 150);

                Uri uri = new Uri(string.Format(AppdataLocalFormat, imageFile.Name));

                // The same id also names the image file, which is what lets PurgeStaleTileImages
                // match files to tiles.
                string tileId = GenerateValidTileId(station);

                // These four fields are all that PlayStationFromTileParameter recovers later, so
                // the station can be played without the original object.
                StationTileArguments arguments = new StationTileArguments()
                {
                    Id = station.Id,
                    TypeData = station.TypeData,
                    OfflineStatus = station.OfflineStatus,
                    StationType = station.StationType
                };

                pinToStart = await this.SecondaryTileProvider.PinTileAsync(tileId, station.Name, station.Name, arguments.Serialise(), TileOptions.None, uri);
            }
            catch (Exception ex)
            {
                Logger.Debug(this, "Error rendering secondary tile for station '{0}', error was {1}", station.Name, ex.Message);
            }

            return pinToStart;
        }

        /// <summary>
        /// Derives the id from the station the same way as pinning, so it finds the same tile;
        /// unlike pinning, exceptions are not caught here.
        /// </summary>
        public async Task<bool> UnpinStationAsync(ObservableRadioStation station)
        {
            bool unpinned = await this.SecondaryTileProvider.UnPinTileAsync(this.GenerateValidTileId(station));

            Logger.Debug(this, "Station '{0}' was {1} by user", station.Name, unpinned ? "unpinned" : "NOT unpinned");

            return unpinned;
        }

        /// <summary>
        /// Used when only the deserialised tile arguments are available;
        /// GenerateValidTileId(StationTileArguments) must build the same id as the station
        /// overload.
        /// </summary>
        public async Task<bool> UnpinStationAsync(StationTileArguments tileArguments)
        {
            bool unpinned = await this.SecondaryTileProvider.UnPinTileAsync(this.GenerateValidTileId(tileArguments));

            Logger.Debug(this, "Station '{0}' was {1} by user", tileArguments.Id, unpinned ? "unpinned" : "NOT unpinned");

            return unpinned;
        }

        public bool IsStationPinned(ObservableRadioStation station)
        {
            return this.SecondaryTileProvider.IsTilePinned(this.GenerateValidTileId(station));
        }

        /// <summary>
        /// Purging is queued on a background dispatcher, and a completed true result is returned
        /// straight away without waiting for it to finish.
        /// </summary>
        protected override Task<bool> InitialiseCore()
        {
            Logger.Debug(this, "InitialiseCore");

            this.Dispatch.ToBackground(this.PurgeStaleTileImages);

            return TaskUtility.NoOperation(true);
        }

        // Return true if the given parameter is a station that has been pinned.
        public bool IsStationTileParameter(string parameter)
        {
            // The prefix check is a cheap filter that rejects non-XML launch text before
            // deserialising; the result is true only when both checks pass.
            return parameter.StartsWith("<?xml") && null != StationTileArguments.DeSerialise(parameter);
        }

        public async Task<bool> PlayStationFromTileParameter(string parameter)
        {
            // Re-checking here means callers may pass any launch argument string; non-station
            // strings give false without touching the player.
            if (!this.IsStationTileParameter(parameter))
            {
                Logger.Debug(this, "Parameter '{0}' is not a pinned station baby!", parameter);
                return false;
            }

            // Get all the data from live tiles, within a serialised StationTileArguments object.
            StationTileArguments tileArguments = StationTileArguments.DeSerialise(parameter);

            // Having recovered all information about the station as of when it was pinned, try to play it.
            return await this.StationTilePlayer.PlayStation(tileArguments);
        }

        [Inject]
        public IStationTilePlayer StationTilePlayer { private get; set; }

        /// <summary>
        /// Deletes each .png in the local folder whose display name does not equal the id of any
        /// pinned tile; with no pinned tiles, or a null list, nothing is deleted.
        /// </summary>
        private async Task PurgeStaleTileImages()
        {
            IReadOnlyList<SecondaryTile> pinnedTiles = await this.SecondaryTileProvider.GetPinnedTilesAsync();

            if (pinnedTiles != null && pinnedTiles.Count > 0)
            {
                StorageFolder itemsFolder = ApplicationData.Current.LocalFolder;

                IReadOnlyList<StorageFile> itemsStorageFiles = await itemsFolder.GetFilesAsync(ImageFilePattern);

                // Keeps a file when at least one pinned tile's id matches its display name, and
                // deletes all the others.
                var filesToDelete = itemsStorageFiles.Where(x => pinnedTiles.All(p => p.TileId != x.DisplayName));

                // Deletions run at the same time, and the method completes when all of them have
                // finished.
                await Task.WhenAll(filesToDelete.Select(fileToRemove => fileToRemove.DeleteAsync().AsTask())); //parallel execution for awaiting
            }
        }

        /// <summary>
        /// Builds "{typeData}-{offlineStatus}". For example, a non-Mix station with TypeData "abc"
        /// and OfflineStatus Streaming gives "abc-Streaming"; for Mix stations the type data is
        /// first replaced by its hash string.
        /// </summary>
        private string GenerateValidTileId(ObservableRadioStation station)
        {
            if (station == null)
            {
                throw new ArgumentNullException("station");
            }

            var typeDataValue = station.StationType == RadioStationKind.Mix ? ValidateTileId(station.TypeData) : station.TypeData;

            return (string.Format("{0}-{1}", typeDataValue, station.OfflineStatus));
        }

        /// <summary>
        /// Must stay in step with the station overload, or a tile pinned from a station could not
        /// be unpinned from its launch arguments.
        /// </summary>
        private string GenerateValidTileId(StationTileArguments tileArguments)
        {
            if (tileArguments == null)
            {
                throw new ArgumentNullException("tileArguments");
            }

            var typeDataValue = tileArguments.StationType == RadioStationKind.Mix ? ValidateTileId(tileArguments.TypeData) : tileArguments.TypeData;

            return (string.Format("{0}-{1}", typeDataValue, tileArguments.OfflineStatus));
        }

        /// <summary>
        /// Replaces the text with the string form of its ToFastFilePathHash value.
        /// </summary>
        private static string ValidateTileId(string tileId)
        {
            return tileId.ToFastFilePathHash().ToString();
        }

        /// <summary>
        /// ReplaceExisting overwrites any earlier image for the same tile id, so pinning the same
        /// station again reuses one file name.
        /// </summary>
        private async Task<IStorageFile> RenderTileToFileAsync(ObservableRadioStation station, int width, int height)
        {
            var imageFile = await ApplicationData.Current.LocalFolder.CreateFileAsync(string.Format(SecondaryTileProviderConstants.FileNameFormat, this.GenerateValidTileId(station)), CreationCollisionOption.ReplaceExisting);

            await this.RenderTileToFileAsync(station, width, height, imageFile);

            return imageFile;
        }

        /// <summary>
        /// Renders fully into memory first, then copies the PNG bytes into the file from offset 0.
        /// </summary>
        private async Task RenderTileToFileAsync(ObservableRadioStation station, int width, int height, IStorageFile imageFile)
        {
            Logger.Debug(this, "Rendering tile to file '{0}'.", imageFile.Name);

            // Render tile to memory stream
            using (MemoryStream outputStream = await this.RenderToMemoryStream(station, width, height))
            {
                // After rendering artwork, write output final tile image
                using (IRandomAccessStream tileStream = await imageFile.OpenAsync(FileAccessMode.ReadWrite))
                {
                    // The adapter takes over the MemoryStream, and CopyAndCloseAsync closes both
                    // views once the copy is done.
                    using (MemoryRandomAccessStream inMemoryStream = new MemoryRandomAccessStream(outputStream))
                    {
                        await RandomAccessStream.CopyAndCloseAsync(inMemoryStream.GetInputStreamAt(0), tileStream.GetOutputStreamAt(0));
                    }
                }
            }
        }

        /// <summary>
        /// Draws the tile in layers: a black clear, full-size artwork, a translucent pink bar from
        /// y=104 down, the station name, a play icon and an explicit badge when needed, then
        /// encodes the result as PNG. The coordinates are fixed pixels that assume a 150×150 tile.
        /// </summary>
        private async Task<MemoryStream> RenderToMemoryStream(ObservableRadioStation station, int width, int height)
        {
            Logger.Debug(this, "Rendering station to memory stream width={0}, height={1}.", width, height);

            var format32bppBgr = SharpDX.WIC.PixelFormat.Format32bppBGR;
            var formatDontCare = SharpDX.WIC.PixelFormat.FormatDontCare;

            using (var imageFactory = new ImagingFactory())
            using (var d2DFactory = new SharpDX.Direct2D1.Factory())
            using (var dwFactory = new SharpDX.DirectWrite.Factory())
            using (var wicBitmap = new SharpDX.WIC.Bitmap(imageFactory, width, height, format32bppBgr, BitmapCreateCacheOption.CacheOnLoad))
            {
                // Unknown format and alpha mode let Direct2D take them from the WIC bitmap; dpi 0
                // selects the default.
                var props = new RenderTargetProperties(RenderTargetType.Default, new SharpDX.Direct2D1.PixelFormat(SharpDX.DXGI.Format.Unknown, AlphaMode.Unknown), 0f, 0f, RenderTargetUsage.None, SharpDX.Direct2D1.FeatureLevel.Level_DEFAULT);

                var renderTarget = new WicRenderTarget(d2DFactory, wicBitmap, props);

                renderTarget.TextAntialiasMode = SharpDX.Direct2D1.TextAntialiasMode.Cleartype;

                Logger.Debug(this, "Starting draw.");

                renderTarget.BeginDraw();

                var textOptions = new TextFormat(dwFactory, "Segoe UI", 14.667f)
                {
                    TextAlignment = TextAlignment.Leading,
                    ParagraphAlignment = ParagraphAlignment.Near,
                    WordWrapping = WordWrapping.Wrap
                };

                var textColor = new SolidColorBrush(renderTarget, SharpDX.Color.White);

                var bgBrush = new SolidColorBrush(renderTarget, _nokiaPink);

                // Clearing first gives a black background wherever the artwork does not cover the
                // tile.
                renderTarget.Clear(SharpDX.Color.Black);

                // Draw the station artwork onto the render target
                var tempFile = await ApplicationData.Current.TemporaryFolder.CreateFileAsync(Guid.NewGuid().ToString());
                await this.RenderStationArtworkAsync(station, width, height, tempFile, imageFactory, renderTarget);

                // The rectangle runs from y=104 for the full tile height, so it reaches past the
                // bottom edge and covers the lower 46 pixels of a 150-pixel tile.
                renderTarget.FillRectangle(new RectangleF(0f, 104f, width, height), bgBrush);

                // The text box starts 2 pixels below the top of the bar and is 110 wide, which
                // leaves room on the right for the play icon.
                renderTarget.DrawText(station.Name, textOptions, new RectangleF(5f, 106f, 110f, 145f), textColor);

                // A 21×21 icon at 122,122 ends at 143, leaving 7 pixels to the right and bottom
                // edges of a 150×150 tile.
                StationTileProvider.DrawBitmap(PlayIconUri, new RectangleF(122f, 122f, 21f, 21f), imageFactory, renderTarget);

                // If it is explicit content, draw an explicit icon on it. If it is clean or unrated then leave some space and do nothing.
                if (ParentalAdvisoryUtility.ParentalAdvisory(station.ParentalAdvisory))
                {
                    // Drawn with no destination rectangle, so the badge lands at the top-left at
                    // its own pixel size, above the artwork.
                    StationTileProvider.DrawBitmap(ExplicitIconUri, imageFactory, renderTarget);
                }

                Logger.Debug(this, "Ending draw.");

                // EndDraw must come before encoding, because only then have the drawing commands
                // reached the WIC bitmap.
                renderTarget.EndDraw();

                MemoryStream outputStream = new MemoryStream();

                // Write output image to the memory stream
                using (var stream = new WICStream(imageFactory, outputStream))
                {
                    using (var encoder = new PngBitmapEncoder(imageFactory))
                    {
                        encoder.Initialize(stream);

                        using (var bitmapFrameEncode = new BitmapFrameEncode(encoder))
                        {
                            bitmapFrameEncode.Initialize();
                            bitmapFrameEncode.SetSize(width, height);
                            // FormatDontCare lets the PNG encoder choose its own pixel format,
                            // converting from the 32bpp BGR bitmap.
                            bitmapFrameEncode.SetPixelFormat(ref formatDontCare);
                            bitmapFrameEncode.WriteSource(wicBitmap);
                            bitmapFrameEncode.Commit();
                            encoder.Commit();
                        }
                    }
                }

                renderTarget.Dispose();
                textOptions.Dispose();
                textColor.Dispose();
                bgBrush.Dispose();

                // Rewinding means the caller's copy starts at the first PNG byte and not at the
                // end of the data just written.
                outputStream.Position = 0;

                return outputStream;
            }
        }

        /// <summary>
        /// Draws artwork across the whole tile. A complete offline station uses its cached
        /// "SA-{id}.img" file in the local Radio folder, and a streaming station downloads its
        /// 200×200 artwork URL. A missing file, a response other than 200, another offline status
        /// or empty artwork falls back to the packaged placeholder.
        /// </summary>
        private async Task RenderStationArtworkAsync(ObservableRadioStation station, int width, int height, IStorageFile tempFile, ImagingFactory imageFactory, RenderTarget renderTarget)
        {
            if (station == null)
            {
                throw new ArgumentNullException("station");
            }

            if (tempFile == null)
            {
                throw new ArgumentNullException("tempFile");
            }

            if (imageFactory == null)
            {
                throw new ArgumentNullException("imageFactory");
            }

            if (renderTarget == null)
            {
                throw new ArgumentNullException("renderTarget");
            }

            bool artworkRendered = false;

            if (!string.IsNullOrEmpty(station.Artwork200x200))
            {
                // Statuses other than Complete and Streaming match no case and go straight to the
                // fallback.
                switch (station.OfflineStatus)
                {
                    case OfflineStationStatus.Complete:

                        string artworkRadioFileName = string.Format("SA-{0}.img", station.Id);

                        // OpenIfExists creates the Radio folder if it is missing, so a new install
                        // simply finds no cached file and uses the fallback.
                        StorageFolder radioFolder = await ApplicationData.Current.LocalFolder.CreateFolderAsync("Radio", CreationCollisionOption.OpenIfExists);

                        if (radioFolder != null)
                        {
                            if (await radioFolder.FileExists(artworkRadioFileName))
                            {
                                await DrawAndResizeBitmapAsync(tempFile, radioFolder, artworkRadioFileName, width, height, imageFactory, renderTarget);

                                artworkRendered = true;
                            }
                        }
                        break;

                    case OfflineStationStatus.Streaming:

                        // An invalid absolute URI throws here; the exception is not caught in this
                        // method and reaches PinStationAsync.
                        Uri uri = new Uri(station.Artwork200x200, UriKind.Absolute);

                        if (uri.IsWellFormedOriginalString())
                        {
                            var fileResult = await this.DownloadFileAsync(uri, tempFile);

                            // Only status 200 counts as success; for example a 404 leaves
                            // artworkRendered false and the placeholder is drawn.
                            if (fileResult == HttpStatusCode.OK)
                            {
                                // Downloaded images are scaled to exactly width×height, ignoring
                                // aspect ratio; a 300×200 image becomes 150×150.
                                await ResizeImageFileAsync(tempFile, width, height);

                                StationTileProvider.DrawBitmap(tempFile, imageFactory, renderTarget);

                                artworkRendered = true;
                            }
                        }
                        break;
                }
            }

            if (!artworkRendered)
            {
                await DrawAndResizeBitmapAsync(tempFile, Windows.ApplicationModel.Package.Current.InstalledLocation, NoArtworkIconUri, width, height, imageFactory, renderTarget);
            }
        }

        /// <summary>
        /// Throws for a URI that is not well formed, writes the body to the file only for a success
        /// status, and otherwise just returns the status code.
        /// </summary>
        private async Task<HttpStatusCode> DownloadFileAsync(Uri uri, IStorageFile file)
        {
            Logger.Debug(this, "Downloading file {0}.", uri.OriginalString);

            if (!uri.IsWellFormedOriginalString())
            {
                Logger.Debug(this, "Uri was not well formed.");
                throw new ArgumentOutOfRangeException("uri");
            }

            // ResponseContentRead below buffers the whole body before returning, so the 30-second
            // timeout covers the full download.
            var httpClient = new HttpClient { Timeout = TimeSpan.FromSeconds(StationTileProvider.DefaultTimeoutForDownload) };

            using (var httpResponse = await httpClient.GetAsync(uri, HttpCompletionOption.ResponseContentRead))
            {
                Logger.Debug(this, "Http status code is {0}.", httpResponse.StatusCode);

                if (httpResponse.IsSuccessStatusCode) await this.SaveHttpContentToFileAsync(httpResponse.Content, file);

                return httpResponse.StatusCode;
            }
        }

        /// <summary>
        /// Copies the whole response body into the file through a .NET stream over the storage
        /// file.
        /// </summary>
        private async Task SaveHttpContentToFileAsync(HttpContent httpContent, IStorageFile file)
        {
            Logger.Debug(this, "Writing http content to file '{0}'.", file.Name);

            using (var outputStream = await file.OpenStreamForWriteAsync())
            {
                await httpContent.CopyToAsync(outputStream);
            }
        }

        /// <summary>
        /// Passes bounds equal to the full target size, so the image is scaled without cropping.
        /// </summary>
        private async Task ResizeImageFileAsync(IStorageFile file, int width, int height)
        {
            await this.ResizeImageFileAsync(file, width, height, new BitmapBounds { X = 0, Y = 0, Width = (uint)width, Height = (uint)height });
        }

        /// <summary>
        /// Decodes the file, transcodes it with cubic scaling to width×height, then overwrites the
        /// same file from offset 0. The clip bounds are applied in the scaled coordinate space.
        /// </summary>
        private async Task ResizeImageFileAsync(IStorageFile file, int width, int height, BitmapBounds clipBounds)
        {
            Logger.Debug(this, "Resizing file '{0}' to width={1} height='{2}'.", file.Name, width, height);

            using (IRandomAccessStream fileStream = await file.OpenAsync(FileAccessMode.ReadWrite))
            {
                var decoder = await Windows.Graphics.Imaging.BitmapDecoder.CreateAsync(fileStream);

                using (var resizedStream = new InMemoryRandomAccessStream())
                {
                    Windows.Graphics.Imaging.BitmapEncoder enc = await Windows.Graphics.Imaging.BitmapEncoder.CreateForTranscodingAsync(resizedStream, decoder);

                    enc.BitmapTransform.InterpolationMode = Windows.Graphics.Imaging.BitmapInterpolationMode.Cubic;
                    enc.BitmapTransform.ScaledHeight = (uint)height;
                    enc.BitmapTransform.ScaledWidth = (uint)width;
                    enc.BitmapTransform.Bounds = clipBounds;

                    // Flushing writes the encoded, scaled image into resizedStream; before this
                    // the stream holds nothing to copy.
                    await enc.FlushAsync();

                    await RandomAccessStream.CopyAndCloseAsync(resizedStream.GetInputStreamAt(0), fileStream.GetOutputStreamAt(0));
                }
            }
        }

        // Image loading
        private static BitmapSource LoadBitmap(ImagingFactory factory, IStorageItem file)
        {
            using (var stream = new WICStream(factory, file.Path, NativeFileAccess.Read))
            using (var decoder = new SharpDX.WIC.BitmapDecoder(factory, stream, DecodeOptions.CacheOnDemand))
            {
                var formatConverter = new FormatConverter(factory);

                formatConverter.Initialize(
                    decoder.GetFrame(0),
                    SharpDX.WIC.PixelFormat.Format32bppPRGBA,
                    BitmapDitherType.None,
                    null,
                    0f,
                    BitmapPaletteType.Custom);

                return formatConverter;
            }
        }

        /// <summary>
        /// Same conversion as the storage-file overload, but it opens by file name and decodes the
        /// whole image at load time.
        /// </summary>
        private static BitmapSource LoadBitmap(ImagingFactory factory, string filename)
        {
            using (var decoder = new SharpDX.WIC.BitmapDecoder(factory, filename, DecodeOptions.CacheOnLoad))
            {
                var formatConverter = new FormatConverter(factory);

                formatConverter.Initialize(
                    decoder.GetFrame(0),
                    SharpDX.WIC.PixelFormat.Format32bppPRGBA,
                    BitmapDitherType.None,
                    null,
                    0f,
                    BitmapPaletteType.Custom);

                return formatConverter;
            }
        }

        /// <summary>
        /// Copies the source image into the temporary file, resizes that copy in place and draws it
        /// at the origin, leaving the source file as it was.
        /// </summary>
        private async Task DrawAndResizeBitmapAsync(IStorageFile tempResizeFile, IStorageFolder sourceFolder, string sourceFileName, int newWidth, int newHeight, ImagingFactory imageFactory, RenderTarget renderTarget)
        {
            using (var originalImageStream = await sourceFolder.OpenStreamForReadAsync(sourceFileName))
            {
                using (var tempImageStream = await tempResizeFile.OpenStreamForWriteAsync())
                {
                    await originalImageStream.CopyToAsync(tempImageStream);
                }

                await ResizeImageFileAsync(tempResizeFile, newWidth, newHeight);

                StationTileProvider.DrawBitmap(tempResizeFile, imageFactory, renderTarget);
            }
        }

        /// <summary>
        /// Scales the image into the given rectangle with linear filtering at full opacity.
        /// </summary>
        private static void DrawBitmap(string fileName, RectangleF bounds, ImagingFactory imagingFactory, RenderTarget renderTarget)
        {
            using (var bitmapSource = LoadBitmap(imagingFactory, fileName))
            using (var d2DBitmap = SharpDX.Direct2D1.Bitmap.FromWicBitmap(renderTarget, bitmapSource))
            {
                renderTarget.DrawBitmap(d2DBitmap, bounds, 1.0f, SharpDX.Direct2D1.BitmapInterpolationMode.Linear);
            }
        }

        /// <summary>
        /// Draws at the origin at the image's own pixel size, with no scaling to a rectangle.
        /// </summary>
        private static void DrawBitmap(string fileName, ImagingFactory imagingFactory, RenderTarget renderTarget)
        {
            using (var bitmapSource = LoadBitmap(imagingFactory, fileName))
            using (var d2DBitmap = SharpDX.Direct2D1.Bitmap.FromWicBitmap(renderTarget, bitmapSource))
            {
                renderTarget.DrawBitmap(d2DBitmap, 1.0f, SharpDX.Direct2D1.BitmapInterpolationMode.Linear);
            }
        }

        /// <summary>
        /// Used for resized temporary files, which already match the tile size, so drawing at the
        /// origin fills the tile.
        /// </summary>
        private static void DrawBitmap(IStorageFile fileName, ImagingFactory imagingFactory, RenderTarget renderTarget)
        {
            using (var bitmapSource = LoadBitmap(imagingFactory, fileName))
            using (var d2DBitmap = SharpDX.Direct2D1.Bitmap.FromWicBitmap(renderTarget, bitmapSource))
            {
                renderTarget.DrawBitmap(d2DBitmap, 1.0f, SharpDX.Direct2D1.BitmapInterpolationMode.Linear);
            }
        }

        /// <summary>
        /// RGBA colour for the name bar; alpha 0.7 lets the artwork show partly through it.
        /// </summary>
        private readonly Color4 _nokiaPink = new Color4(0.84f, 0.0f, 0.45f, 0.7f);
    }
}

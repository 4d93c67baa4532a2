/*
 * Pins a gig to the start screen as a flip tile and restores it when that tile is opened. Pin
 * formats the tile text, logs the pin on a background task and starts an asynchronous render. The
 * render callback saves the gig to a file named from its id and requests a tile whose link carries
 * the same id. RestoreGig rebuilds the file name from that id, so both sides must use the same
 * one.
 */
namespace Nokia.Media.MusicClient.Models.Gigs
{
    using Microsoft.Phone.Shell;
    using Nokia.Media.AudioAgent.Core.Models.Logging;
    using Nokia.Media.MusicClient.Models.Analytics;
    using Nokia.Music;
    using Nokia.Music.Private.Types.Gigs;
    using Nokia.Utilities.Phone.LiveTiles;
    using Nokia.Utilities.Serialisation;
    using Nokia.Utilities.UI.TileRenderer;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading.Tasks;

    public sealed class GigTileModel : IGigTileModel
    {
        /// <summary>
        /// File name template: id "123" gives "Gig_123.dat", and "*" gives the search pattern
        /// "Gig_*.dat".
        /// </summary>
        private const string GigDataSaveName = "Gig_{0}.dat";
        /// <summary>
        /// Pulls the id back out of a saved file name. A lookbehind for Gig_ is followed by word
        /// characters, so "Gig_123.dat" yields "123", stopping at the dot.
        /// </summary>
        private const string GigFileNameRegEx = @"(?<=\bGig_)\w+\b";
        private const string MusicDefaultTileIconUri = "/Theme/Resources/Icons/TileIcon.png";

        [Inject]
        public IMusicClientLogger ClientLogger
        {
            get;
            set;
        }

        [Inject]
        public ILiveTileManager LiveTileManager
        {
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2243:AttributeStringLiteralsShouldParseCorrectly",
                Justification = "External setter provided from Inject.", 
                MessageId = "Nokia.Media.MusicClient.Models.Gigs.GigTileModel.get_LiveTileManager()")]
            private get;
            set;
        }

        [Inject]
        public ISerialiser Serialiser
        {
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2243:AttributeStringLiteralsShouldParseCorrectly",
                Justification = "External setter provided from Inject.",
                MessageId = "Nokia.Media.MusicClient.Models.Gigs.GigTileModel.get_Serialiser()")]
            private get;
            set;
        }

        [Inject]
        public ITileRendererFactory TileRendererFactory
        {
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2243:AttributeStringLiteralsShouldParseCorrectly",
                Justification = "External setter provided from Inject.",
                MessageId = "Nokia.Media.MusicClient.Models.Gigs.GigTileModel.get_TileRendererFactory()")]
            private get;
            set;
        }

        [Inject]
        public IMusicClientAnalytics MusicClientAnalytics
        {
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2243:AttributeStringLiteralsShouldParseCorrectly",
                Justification = "External setter provided from Inject.",
                MessageId = "Nokia.Media.MusicClient.Models.Gigs.GigTileModel.get_MusicClientAnalytics()")]
            private get;
            set;
        }

        public void Pin(Gig gig)
        {
            if (gig == null)
            {
                throw new ArgumentNullException("gig");
            }

            string saveId = gig.Id;

            // A gig without an id is not pinned at all, since the id names both the data file and
            // the tile link.
            if (!string.IsNullOrEmpty(saveId))
            {
                // Format the text for display on the tile.
                var sb = new StringBuilder();
                // Tile text is four lines, for example "5 Mar", "Band,", "Venue," and "City", with
                // the month name following the current culture.
                sb.AppendLine(gig.StartTime.ToString("d MMM"));
                sb.AppendLine(gig.Name + ",");
                sb.AppendLine(gig.Venue.Name + ",");
                sb.AppendLine(gig.Venue.City);

                // Analytics is logged on the thread pool and not awaited, so it does not hold up
                // the render.
                Task.Run(() => 
                    MusicClientAnalytics.LogPinTile(sb.ToString(), GetUriForGigTile(saveId))
                );

                // Render the text and the default tile icon.
                ITileRenderer renderer = TileRendererFactory.Create();
                renderer.TitleText = sb.ToString();
                renderer.ImageSource = new Uri(MusicDefaultTileIconUri, UriKind.Relative);
                // The renderer reports the isolated-storage file name of the rendered front image,
                // and the rest of pinning happens in that callback.
                renderer.BeginRender(new Action<string>((string frontImageFilename) =>
                { OnRenderCallback(gig, saveId, frontImageFilename); }));
            }
        }

        public Gig RestoreGig(string gigId)
        {
            // Expects the id that Pin used, as carried in the tile's GigKey link.
            string gigSaveFilename = string.Format(GigDataSaveName, gigId);
            return Serialiser.Deserialize<Gig>(gigSaveFilename);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1307:SpecifyStringComparison", MessageId = "string.Format(System.String,System.Object)", Justification = "Uri formatting doesnt require a specifu string comparison")]
        private static Uri GetUriForGigTile(string tileId)
        {
            string navUri = string.Format("/Pages/GigFinder/GigFinderEventDrilldown.xaml?GigKey={0}", tileId);
            return new Uri(navUri, UriKind.Relative);
        }

        private void CleanUp()
        {
            CleanUp(string.Empty, string.Format(GigDataSaveName, "*"));
        }

        private void CleanUp(string path, string pattern)
        {
            // An empty path ends the scan before any file is listed.
            if (string.IsNullOrEmpty(path))
            {
                return;
            }

            var fileNames = Serialiser.FilesInPath(path, pattern);

            // Each listed file goes through TryRemoveOrphanFile, which deletes it only if no
            // pinned tile still points at its id.
            foreach (var fileName in fileNames)
            {
                TryRemoveOrphanFile(fileName);
            }
        }

        private void OnRenderCallback(Gig gig, string saveId, string frontImageFilename)
        {   
            // The finally block runs cleanup even when saving or the tile request throws; the
            // exception still propagates.
            try
            {
                var flipData = new FlipTileData();
                // Both tile image sizes use the same rendered front image, addressed through the
                // isostore: scheme.
                flipData.SmallBackgroundImage = new Uri("isostore:" + frontImageFilename, UriKind.Absolute);
                flipData.BackgroundImage = new Uri("isostore:" + frontImageFilename, UriKind.Absolute);

                string gigSaveFilename  = string.Format(GigDataSaveName, saveId);
                // The gig is saved before the tile is requested, so its data exists when the tile
                // link is followed.
                Serialiser.Serialise(gigSaveFilename, gig);
                                
                Uri navigationUri = GetUriForGigTile(saveId);

                LiveTileManager.RequestLiveTile(navigationUri, flipData);
            }
            finally
            {
                CleanUp(); // Whether or not the tile and file saves succeeded we need to take out the trash.
            }
        }

        private bool TryRemoveOrphanFile(string fileName)
        {
            bool fileDestroyed = false;

            var match = Regex.Match(fileName, GigFileNameRegEx);
            if (match.Success)
            {
                var uri = GetUriForGigTile(match.Value);
                var tile = LiveTileManager.FindShellTile(uri);
                // Only the delete is guarded: a failure there is logged with a note and swallowed,
                // and the result stays false. A failure in the tile lookup above propagates.
                try
                {
                    if (tile == null)
                    {
                        Serialiser.Destroy(fileName);
                        fileDestroyed = true;
                    }
                }
                catch (Exception e)
                {
                    var note = new KeyValuePair<string, string>("Note", "Cleaning up orphaned gig failed");
                    ClientLogger.LogAsync(e, ClientLogCategory.MusicWindowsPhone, false, note);
                }
            }

            return fileDestroyed;
        }
    }
}

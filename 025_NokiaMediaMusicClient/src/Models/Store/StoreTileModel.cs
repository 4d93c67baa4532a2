/*
 * Pins an artist to the Start screen as a flip tile. Analytics are logged on a background task
 * while a renderer draws the tile image from the artist name and a thumbnail. The tile itself is
 * requested only in the render callback, once the image file exists in isolated storage. Both the
 * analytics event and the tile use the same drilldown page URI. The three injected services must
 * be set before pinning.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Phone.Shell;
using Nokia.Media.MusicClient.Models.Analytics;
using Nokia.Media.MusicClient.ViewModels.MoreInfo;
using Nokia.Music.Types;
using Nokia.Utilities.Phone.LiveTiles;
using Nokia.Utilities.UI.TileRenderer;

namespace Nokia.Media.MusicClient.Models.Store
{
    public class StoreTileModel : IStoreTileModel
    {
        private const string MusicDefaultTileIconUri = "/Theme/Resources/Icons/TileIcon.png";
        /// <summary>
        /// This is the key looked up in the artist's thumbnail dictionary.
        /// </summary>
        private const string TileImageSourceKey = "200x200";

        [Inject]
        public ILiveTileManager LiveTileManager { private get; set; }

        [Inject]
        public ITileRendererFactory TileRendererFactory { private get; set; }

        [Inject]
        public IMusicClientAnalytics MusicClientAnalytics { private get; set; }

        public void PinArtist(Nokia.Music.Types.Artist artist)
        {
            if (artist == null)
            {
                throw new ArgumentNullException("artist");
            }
        }

        [Obsolete("Move over the artist type used in moreinfo model to the new common type and then switch to the other pinArtist method")]
        public void PinArtist(IMoreInfoModel artistMoreInfo)
        {
            if (artistMoreInfo == null)
            {
                throw new ArgumentNullException("artistMoreInfo");
            }

            // Task.Run makes the logging fire-and-forget, so pinning does not wait for it.
            Task.Run(() => MusicClientAnalytics.LogPinTile(artistMoreInfo.ArtistName, GetUriForStoreArtistTile(artistMoreInfo)));

            ITileRenderer tileRenderer = TileRendererFactory.Create();
            tileRenderer.TitleText = artistMoreInfo.ArtistName;
            // With no thumbnails, or no entry under the key, the bundled default icon is used
            // instead.
            tileRenderer.ImageSource = artistMoreInfo.Thumbnails != null && artistMoreInfo.Thumbnails.ContainsKey(TileImageSourceKey)
                ? artistMoreInfo.Thumbnails[TileImageSourceKey]
                : new Uri(MusicDefaultTileIconUri, UriKind.Relative);
            // Rendering is asynchronous; the callback receives the saved front image's filename.
            tileRenderer.BeginRender((frontImageFilename) =>
            {
                OnRenderCallback(artistMoreInfo, frontImageFilename);
            });
        }

        /// <summary>
        /// For example, id 123 and name "A B" give ?artistName=A%20B&amp;artistId=123; a null name
        /// becomes empty.
        /// </summary>
        private static Uri GetUriForStoreArtistTile(IMoreInfoModel artistMoreInfo)
        {
            // Placeholders are swapped: {1} is the name and {0} the id. The name is URL encoded.
            string uriForTile = string.Format("/Pages/Store/StoreArtistDrilldown.xaml?artistName={1}&artistId={0}",
                                                artistMoreInfo.ArtistId, Uri.EscapeDataString(artistMoreInfo.ArtistName ?? string.Empty));
            return new Uri(uriForTile, UriKind.Relative);
        }

        private void OnRenderCallback(IMoreInfoModel artistMoreInfo, string frontImageFilename)
        {
            try
            {
                // The "isostore:" prefix tells the tile to load the rendered file from the app's
                // isolated storage, and the same image is used for both sizes.
                FlipTileData flipTileData = new FlipTileData
                {
                    SmallBackgroundImage = new Uri("isostore:" + frontImageFilename, UriKind.RelativeOrAbsolute),
                    BackgroundImage = new Uri("isostore:" + frontImageFilename, UriKind.RelativeOrAbsolute)
                };

                Uri uriNavigateOnTileClick = GetUriForStoreArtistTile(artistMoreInfo);
                // Tapping the tile opens the same drilldown page that was logged to analytics.
                LiveTileManager.RequestLiveTile(uriNavigateOnTileClick, flipTileData);
            }
            catch
            {
                //doesn't matter if pinning fails
            }
        }
    }
}

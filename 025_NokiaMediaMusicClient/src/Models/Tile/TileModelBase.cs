using System;
using System.Threading.Tasks;
using Microsoft.Phone.Shell;
using Nokia.Media.MusicClient.Models.Analytics;
using Nokia.Utilities.Phone.LiveTiles;
using Nokia.Utilities.UI.TileRenderer;

namespace Nokia.Media.MusicClient.Models.Tile
{
    /// <summary>
    /// The base class containing the common methods and fields for the TileModels.
    /// </summary>
    public abstract class TileModelBase
    {
        /// <summary>
        /// Gets or sets the live tile manager.
        /// </summary>
        [Inject]
        public ILiveTileManager LiveTileManager { get; set; }

        /// <summary>
        /// Gets or sets the tile renderer.
        /// </summary>
        /// <value>
        /// The tile renderer.
        /// </value>
        [Inject]
        public ITileRendererFactory TileRendererFactory { private get; set; }

        /// <summary>
        /// Gets or sets the music client analytics.
        /// </summary>
        /// <value>
        /// The music client analytics.
        /// </value>
        [Inject]
        public IMusicClientAnalytics MusicClientAnalytics { private get; set; }

        /// <summary>
        /// Determines whether the specified URI is pinned.
        /// </summary>
        /// <param name="tileUri">The URI.</param>
        /// <returns>
        /// <c>true</c> if the URI can be found in the live tiles; otherwise,<c>false</c>.
        /// </returns>
        protected bool IsBasePinned(string tileUri)
        {
            var tileFound = false;
            // The same relative form is used when the tile is requested, so a lookup matches a
            // tile pinned with the same page string.
            var encodedUri = new Uri(tileUri, UriKind.Relative);
            ShellTile tile = this.LiveTileManager.FindShellTile(encodedUri);

            if (null != tile)
            {
                tileFound = true;
            }

            return tileFound;
        }

        /// <summary>
        /// Called when rendertile operation finishes, or fails.
        /// </summary>
        /// <param name="frontImageFilename">The front image filename.</param>
        /// <param name="title">The title of the tile.</param>
        /// <param name="pageUri">The page URI the tile links to.</param>
        protected void OnRenderCallback(string frontImageFilename, string title, string pageUri)
        {
            // Any failure while building or requesting the tile is swallowed, so a failed pin is
            // silent and nothing is rethrown into the renderer callback.
            try
            {
                // The rendered image is read from isolated storage, hence the "isostore:" scheme.
                // The same image is used for both tile sizes.
                var flipTileData = new FlipTileData
                {
                    SmallBackgroundImage = new Uri("isostore:" + frontImageFilename, UriKind.Absolute),
                    BackgroundImage = new Uri("isostore:" + frontImageFilename, UriKind.Absolute),
                    Title = title
                };

                this.LiveTileManager.RequestLiveTile(new Uri(pageUri, UriKind.Relative), flipTileData);
            }
            catch
            {
                /* Nothing to do. */
            }
        }


        /// <summary>
        /// Renders the tile.
        /// </summary>
        /// <param name="title">The title of the tile.</param>
        /// <param name="imageSource">The image source.</param>
        /// <param name="pageUri">The page URI, the tile links to.</param>
        protected void RenderTile(string title, string imageSource, string pageUri)
        {
            // Analytics logging runs on a thread-pool task so it never delays rendering. It is
            // logged before the render result is known, so failed pins are counted too.
            Task.Run(()=>
            {
                this.MusicClientAnalytics.LogPinTile(title, pageUri);
            });

            ITileRenderer tileRenderer = TileRendererFactory.Create();

            tileRenderer.ImageSource = new Uri(imageSource, UriKind.Relative);

            // Rendering is asynchronous, and the tile is only requested once the callback supplies
            // the stored image file name.
            tileRenderer.BeginRender((frontImageFilename) => 
                OnRenderCallback(frontImageFilename, title, pageUri));
        }

    }
}

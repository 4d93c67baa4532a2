/*
 * Pins, finds and removes start-screen tiles for radio mixes. Each tile is keyed by a relative
 * landing-page URI that carries the serialised mix. IsPinned, Remove and the render callback each
 * rebuild that URI from the mix, so they all reach the same tile. Pin renders the front image
 * through the injected renderer and requests the tile only when rendering calls back with the
 * stored image file.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Phone.Shell;
using Nokia.Media.AudioAgent.Core;
using Nokia.Media.MusicClient.Models.Analytics;
using Nokia.Music.Types;
using Nokia.Utilities;
using Nokia.Utilities.Phone.LiveTiles;
using Nokia.Utilities.UI.TileRenderer;

namespace Nokia.Media.MusicClient.Models.Radio.LiveTile
{
    public sealed class RadioTileModel : IRadioTileModel
    {
        /// <summary>
        /// Front image used when the mix has no Thumb200Uri, shown with the BoxedTitle tile mode.
        /// </summary>
        private const string MusicDefaultTileIconUri = "/Theme/Resources/Icons/TileIcon.png";

        /// <summary>
        /// Getters are private, so these are only ever set by injection and must be set before any
        /// method that uses them runs.
        /// </summary>
        [Inject]
        public ILiveTileManager LiveTileManager { private get; set; }

        [Inject]
        public ITileRendererFactory TileRendererFactory { private get; set; }

        [Inject]
        public IMusicClientAnalytics MusicClientAnalytics { private get; set; }

        public bool IsPinned(Mix station)
        {
            if (station == null)
            {
                // A null mix counts as not pinned, while Pin and Remove throw on null.
                return false;
            }

            var tileUri = GetUriForRadioTile(station);
            return LiveTileManager.FindShellTile(tileUri) != null;
        }

        public void Pin(Mix mix)
        {
            if (mix == null)
            {
                throw new ArgumentNullException("mix");
            }

            if (!mix.Thumb200Uri.IsNullOrEmpty())
            {
                this.RenderTile(mix, TileMode.Default, mix.Thumb200Uri);
            }
            else
            {
                this.RenderTile(mix, TileMode.BoxedTitle, new Uri(MusicDefaultTileIconUri, UriKind.Relative));
            }
        }

        public void Remove(Mix mix)
        {
            if (mix == null)
            {
                throw new ArgumentNullException("mix");
            }

            var tileUri = GetUriForRadioTile(mix);
            LiveTileManager.RemoveLiveTile(tileUri);
        }

        /// <summary>
        /// For an online mix this yields
        /// "/Pages/LandingPage.xaml?HistoryPlaybackContainerType=Radio&amp;Mix=&lt;escaped
        /// mix&gt;&amp;IsOffline=False". Lookup depends on the mix serialising the same way each
        /// time.
        /// </summary>
        private static Uri GetUriForRadioTile(Mix mix)
        {
            var navigationContainerType = GetKeyValueSegment(
                "HistoryPlaybackContainerType",
                Nokia.Media.AudioAgent.Core.InitiatePlayback.InitiatePlaybackType.Radio.ToString());
            var serialisedMix = mix.Serialise();
            // Escaping stops characters such as & or = inside the serialised mix from splitting
            // the query string.
            var serialisedMixUri = GetKeyValueSegment("Mix", Uri.EscapeDataString(serialisedMix));
            var isOffline = GetKeyValueSegment("IsOffline", mix.IsOffline.ToString());
            var uriString = string.Format("{0}?{1}&{2}&{3}", "/Pages/LandingPage.xaml", navigationContainerType, serialisedMixUri, isOffline);
            return new Uri(uriString, UriKind.Relative);
        }

        private static string GetKeyValueSegment(string key, string value)
        {
            return string.Format("{0}={1}", key, value);
        }

        private void OnRenderCallback(Mix mix, string frontImageFilename, string backImageFilename)
        {
            var flipTileData = new FlipTileData { Title = mix.Name };

            if (!string.IsNullOrEmpty(frontImageFilename))
            {
                // "isostore:" points the tile at the file the renderer saved in isolated storage;
                // the small and normal backgrounds share it.
                flipTileData.SmallBackgroundImage = new Uri("isostore:" + frontImageFilename, UriKind.Absolute);
                flipTileData.BackgroundImage = new Uri("isostore:" + frontImageFilename, UriKind.Absolute);
            }

            if (!string.IsNullOrEmpty(backImageFilename))
            {
                flipTileData.BackBackgroundImage = new Uri("isostore:" + backImageFilename, UriKind.Absolute);
            }

            var tileUri = GetUriForRadioTile(mix);
            LiveTileManager.RequestLiveTile(tileUri, flipTileData);
        }

        private void RenderTile(Mix mix, TileMode frontTileMode, Uri frontTileImage)
        {
            // Analytics runs on the thread pool and is not awaited, so rendering starts without
            // waiting for it.
            Task.Run(() => MusicClientAnalytics.LogPinTile(mix.Name, GetUriForRadioTile(mix)));

            var tileRenderer = this.TileRendererFactory.Create();
            tileRenderer.TitleText = mix.Name;
            tileRenderer.TileMode = frontTileMode;
            tileRenderer.ImageSource = frontTileImage;
            // Only the front image is rendered; the callback passes null for the back, so
            // BackBackgroundImage stays unset on this path.
            tileRenderer.BeginRender(
                frontImageFilename => this.OnRenderCallback(mix, frontImageFilename, null));
        }
    }
}

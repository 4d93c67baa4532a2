/*
 * Pins, checks and removes the live tile for PlayMe radio, keeping separate tiles for the online
 * and offline variants. Each operation rebuilds the tile's navigation URI from the offline flag.
 * That URI is what identifies the tile to the base class and to LiveTileManager.
 */
using Nokia.Media.AudioAgent.Core;
using Nokia.Media.AudioAgent.Core.InitiatePlayback;
using Nokia.Media.MusicClient.Models.Tile;
using Nokia.Media.MusicClient.Translations;
using System;

namespace Nokia.Media.MusicClient.Models.Radio.PlayMe
{
    public sealed class PlayMeTileModel : TileModelBase, IPlayMeTileModel
    {
        private const string PlayMeTileIconUri = "/Theme/Resources/Icons/PlayMeTileIcon.png";

        #region Public methods

        public bool IsOffline { get; set; }

        public bool IsPinned(bool isOffline)
        {
            string uri = GetUriForPlayMeTile(isOffline);
            return IsBasePinned(uri);
        }

        public void Pin(bool isOffline)
        {
            RenderTile(Resource.PanoPlayMeButton,
                PlayMeTileIconUri,
                GetUriForPlayMeTile(isOffline));
        }

        public void Remove(bool isOffline)
        {
            string uri = GetUriForPlayMeTile(isOffline);
            LiveTileManager.RemoveLiveTile(new Uri(uri, UriKind.Relative));
        }

        #endregion

        /// <summary>
        /// For example, isOffline true gives
        /// /Pages/LandingPage.xaml?HistoryPlaybackContainerType=PlayMeRadioOffline, since
        /// string.Format writes an enum value by its name.
        /// </summary>
        private static string GetUriForPlayMeTile(bool isOffline)
        {
            return string.Format("{0}?{1}={2}", "/Pages/LandingPage.xaml", "HistoryPlaybackContainerType",
                isOffline ? InitiatePlaybackType.PlayMeRadioOffline : InitiatePlaybackType.PlayMeRadio);
        }
    }
}
